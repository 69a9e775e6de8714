/*
 * Duplicates a CFX container by delegating to FoundationAddin.DuplicateContainer with this
 * add-in's assembly and the foundation container key, then reports the new reference and removes
 * unused external files from the copy. Execute reads the bound parameters in one pass.
 */
using System.Collections.Generic;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.CFX.Foundation;
using Melmedex.ProjectSchematic;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// Command class used to duplicate CFX cells.
    /// </summary>
    [Command("DuplicateCFXCoreContainer", Namespace = "CFX", Exposure = ExposureLevel.Defunct)]
    public class DuplicateCFXCoreContainerCommand : ICommand
    {
        [Parameter]
        public string Name;
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Passed unchanged to the duplication call, together with the system properties.
        /// </summary>
        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;
        /// <summary>
        /// Optional, so callers that do not need the new reference may leave it unset.
        /// </summary>
        [Parameter(IsOptional = true)]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            DataContainerReference dataContainerAndVersion =
                FoundationAddin.DuplicateContainer(context, Name, Container, UpstreamContainerMap, AllSystemProperties,
                    Assembly.GetAssembly(typeof (CFXCoreAddin)), FoundationAddin.ContainerKey);

            // Written only when the optional output was supplied.
            Output.SetIfNotNull(CreatedContainer, dataContainerAndVersion);
            // Looks up the duplicate under the same key used to create it, so the cleanup acts on
            // the copy rather than the source.
            DataObjectContainer durableContainer =
                context.Project.GetContainerObject(dataContainerAndVersion, FoundationAddin.ContainerKey) as
                    DataObjectContainer;
            FoundationAddin.RemoveUnusedExternalFilesAfterDuplication(context, durableContainer);
        }
    }
}
