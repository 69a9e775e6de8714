/*
 * Refreshes an external-load setup container when its repository files differ from the files
 * recorded on it. The container's type is validated first. The requested files are then compared
 * against the container's external-load data. Only when they differ is its column data rebuilt and
 * the project notified under a write lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.ExternalLoad.Core;
using Melmedex.Addins.Infrastructure.CommandUtilities;


namespace Melmedex.ExternalLoad.Core.Commands
{
    [Command("RefreshSetup", Namespace = "ExternalLoad", Exposure = ExposureLevel.PublicProtected)]
    public class RefreshSetup : CommandHelper

    {
        #region Default Variables

        [Parameter]
        public DataContainerReference Container;

        [Parameter(Default = null, IsOptional = true)]
        public ReadOnlyCollection<DataContainerReference> RemainingContainers;

        /// <summary>
        /// Registered Repository files
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public ReadOnlyCollection<DataReference> RepositoryFilesToRefresh;
        #endregion

        #region Overriden Methods

        public override void ExecuteCommand(IFullContext context)
        {

            // Finds the container's data item of type ExternalLoadData; its FilesData property
            // holds the file list that is compared below.
            DataReference externalLoadReference = Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalLoadData", context, Container);
            // When the helper reports no change between the requested files and FilesData, the
            // command returns without updating columns or raising any signal.
            if (!FileCommandHelper.HasRepositoryFilesChanged(RepositoryFilesToRefresh, DataModelHelper.GetProperty<List<DataReference>>(context, externalLoadReference, "FilesData")))
                return;

            ExternalDataHelper.UpdateColumnsData(context, Container);
            // Both project signals are raised while the write lock on Container is held, after the
            // column data has been updated.
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalFilesRefreshed(Container);
                context.Project.SignalModified(Container);
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            // Checked first because the container-type lookup below needs a reference to query.
            if (Container == null)
                throw new ArgumentException(nameof(Container) + " cannot be null.");

            string containerType = context.Project.GetContainerType(Container);
            // Only a container whose type string equals this exact addin-qualified name is
            // accepted; any other type raises InvalidOperationException.
            if (!(containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup")))
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }
        #endregion

        /// <summary>Runs the RefreshSetup command and waits for it.</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> RemainingContainers, System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> RepositoryFilesToRefresh)
        {
            var command = new RefreshSetup { Container = Container, RemainingContainers = RemainingContainers, RepositoryFilesToRefresh = RepositoryFilesToRefresh };
            // WillBeWaitedFor marks the invocation as one the caller will wait on, and Wait() then
            // blocks the calling thread until the command completes.
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
        }
    }
}
