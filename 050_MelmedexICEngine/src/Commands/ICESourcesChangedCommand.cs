/*
 * Declares an internal ICEngine command named ICESourcesChanged, with two parameters: a target
 * container reference and a map from string keys to lists of source container references.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.ICEngine.Commands
{
    [Command("ICESourcesChanged", Namespace = "ICEngine", Exposure = ExposureLevel.Internal)]
    public class ICESourcesChangedCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Each key maps to a list of source containers, so a key may name several sources.
        /// </summary>
        [Parameter]
        public Dictionary<string, List<DataContainerReference>> SourceContainers;

        public void Execute(IFullContext context)
        {
        }
    }
}
