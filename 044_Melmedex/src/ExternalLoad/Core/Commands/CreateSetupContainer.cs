/*
 * Internal command that creates an ExternalLoadSetup container and adds it to the project under
 * the given name. It then builds one data object and four providers in the container, each under
 * its own write lock, writing each one's display text to the trace output. The new container's
 * reference is returned through the optional CreatedContainer output, and ValidateArguments
 * accepts any input.
 */
using System.Diagnostics;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ExternalLoad.Common;
using Melmedex.ProjectSchematic;

namespace Melmedex.ExternalLoad.Core.Commands
{
    [Command("CreateSetupContainer", Namespace = "ExternalLoad", Exposure = ExposureLevel.Internal)]
    public class CreateSetupContainer : CommandHelper
    {
        [Parameter] public string Name;

        [Parameter] public DataReference System;

        [Parameter] public Output<DataContainerReference> CreatedContainer;

        [Parameter] public SystemPropertyDictionary AllSystemProperties;

        public override void ExecuteCommand(IFullContext context)
        {
            var container = CommonHelper.CreateDataContainer("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup");
            // AddContainer returns the reference that is later reported through CreatedContainer,
            // while the locks below use the container object's own ContainerReference.
            var setupContRef = context.Project.AddContainer(container, Name, Common.DataModel.ExternalLoadConstants.MagicKey);

            using (context.ContainerWriteLock(container.ContainerReference))
            {
                // Only the name and the container are passed to the constructor; the local is used
                // just to write DisplayText to the trace listeners.
                var setupData = new Core.DataModel.ExternalLoadData("ExternalLoadData", container);
                Trace.WriteLine(setupData.DisplayText);
            }

            // Each object gets its own write lock, released before the next is taken, rather than
            // one lock held around all five.
            using (context.ContainerWriteLock(container.ContainerReference))
            {
                var externalDataDataTransferProvider =
                    new ExternalDataSetupDataTransferProvider("ExternalDataSetup", container);
                Trace.WriteLine(externalDataDataTransferProvider.DisplayText);
            }

            using (context.ContainerWriteLock(container.ContainerReference))
            {
                var externalTraceDataDataTransferProvider =
                    new ExternalTraceDataSetupDataTransferProvider("ExternalTraceDataSetup", container);
                Trace.WriteLine(externalTraceDataDataTransferProvider.DisplayText);
            }

            using (context.ContainerWriteLock(container.ContainerReference))
            {
                var externalMaterialFieldDataProvider =
                    new ExternalDataMaterialFieldDataProvider("ExternalMaterialFieldDataSetup", container);
                Trace.WriteLine(externalMaterialFieldDataProvider.DisplayText);
            }

            using (context.ContainerWriteLock(container.ContainerReference))
            {
                var cdbOutputProvider = new ExternalDataCdbOutputProvider("ExternalDataCdbOutputProvider", container);
                Trace.WriteLine(cdbOutputProvider.DisplayText);
            }

            // CreatedContainer is optional; without it the container is still created and added,
            // but its reference is not reported back.
            if (CreatedContainer != null)
            {
                CreatedContainer.Set(setupContRef);
            }
        }

        /// <summary>
        /// Performs no checks, so Name, System and AllSystemProperties reach ExecuteCommand
        /// unvalidated.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
