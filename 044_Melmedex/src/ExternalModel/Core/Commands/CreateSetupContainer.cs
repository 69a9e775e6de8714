/*
 * Creates a data container of the ExternalModelSetup type and adds it to the project under the
 * caller's Name. It then fills the container with an ExternalModelData object and an
 * ExternalModelOutputProvider, each built inside its own write lock on the new container. The new
 * container's reference goes back through the optional CreatedContainer output.
 */
using System;
using Melmedex.ExternalModel.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.ExternalLoad.Common;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using System.Diagnostics;

namespace Melmedex.ExternalModel.Core.Commands
{
    [Command("CreateSetupContainer", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Development, Namespace = "ExternalModel")]
    public class CreateSetupContainer : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        [Parameter]
        public String Name;
        [Parameter]
        public DataReference System;
        [Parameter]
        public Output<DataContainerReference> CreatedContainer;
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;
        public override void ExecuteCommand(IFullContext context)
        {
            // This type string must match the one DeletingContainer checks in ValidateArguments,
            // or containers made here are rejected there.
            DataObjectContainer newContainer = CommonHelper.CreateDataContainer("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup");

            DataContainerReference newContainerReference = context.Project.AddContainer(newContainer, Name, ExternalLoadConstants.MagicKey);

            // Each data object is constructed against newContainer only while a write lock on it
            // is held, and the lock is released when the using block ends.
            using (((IWriteLockContainer)context).ContainerWriteLock(newContainer.ContainerReference))
            {
                ExternalModelData externalModelData = new ExternalModelData("ExternalModelData", newContainer);
                global::System.Diagnostics.Trace.WriteLine(externalModelData.DisplayText);
            }

            using (((IWriteLockContainer)context).ContainerWriteLock(newContainer.ContainerReference))
            {
                // SignalModifiedDuringAcquire is set in the object initializer, so it is already
                // set before the lock is released.
                ExternalModelOutputProvider externalLoad = new ExternalModelOutputProvider("ExternalModelOutputProvider", newContainer)
                {
                    SignalModifiedDuringAcquire = true
                };
                global::System.Diagnostics.Trace.WriteLine(externalLoad.DisplayText);
            }
            // The output is optional, and when the caller did not bind it the reference is not
            // reported.
            if (CreatedContainer != null)
                CreatedContainer.Set(newContainerReference);
        }

        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
