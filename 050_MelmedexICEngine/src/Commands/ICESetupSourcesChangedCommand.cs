/*
 * Command that, for each entity-type to data-type pair in inputTypes, connects Container to its
 * sources of that entity type through DataTransferHelper.AcquireDataConnection.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// To handle the change of data for the solver container
    /// </summary>
    [Command(Name = "ICESetupSourcesChanged", Namespace = "ICEngine", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public class ICESetupSourcesChangedCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;
        [Parameter]
        public Dictionary<string, List<DataContainerReference>> SourceContainers;
        /// <summary>
        /// Implements the execution logic of the command
        /// </summary>
        public void Execute(IFullContext context)
        {
            Dictionary<string, string> inputTypes = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> kvp in inputTypes)
            {
                // Entity types with no listed sources are skipped, which avoids a
                // KeyNotFoundException from the indexer.
                if (SourceContainers.ContainsKey(kvp.Key))
                {
                    DataTransferHelper.AcquireDataConnection(this.Container, SourceContainers[kvp.Key], kvp, context);
                }
            }
        } 
    }
}
