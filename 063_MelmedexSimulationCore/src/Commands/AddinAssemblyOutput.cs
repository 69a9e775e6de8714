/*
 * Extends the assembly output with a flag for database assembly and a nested map of unconsumed
 * changes.
 */
using Melviren.ModelConverter.RemoteLib.AddinWorkflow;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;

namespace Melmedex.Simulation.Core.Commands
{
    public class AddinAssemblyOutput : AssemblyOutput
    {
        public bool AssembleDatabase { get; set; }

        /// <summary>
        /// Nested three levels: an outer string key, then a container reference, then an inner
        /// string key mapping to a data reference.
        /// </summary>
        public Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>> AllUnConsumedChanges { get; set; }
    }
}
