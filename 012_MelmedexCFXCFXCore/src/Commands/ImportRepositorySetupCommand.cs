using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.Foundation;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// This is the hidden repository variant. The File parameter is a DataReference, and its local
    /// path is read from the "LocalLocation" property rather than passed in directly.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", "ImportRepositorySetup")]
    [Command("ImportRepositorySetup", Namespace = "CFX", Exposure = ExposureLevel.Hidden)]
    /// <summary>
    /// <para>
    /// Imports CFX Setup data into the CFX-Pre editor from an existing CFX Case file 
    /// from a Repository location.
    /// </para>
    /// <para>
    /// The Case file's contents will be imported into a new case file within
    /// the project, managed by the Setup component.  This operation is not valid
    /// if the component already contains Setup data.
    /// </para>
    /// </summary>
    public class ImportRepositorySetupCommand : ICommand
    {
        /// <summary>
        /// Data Container for a CFX Setup component.
        /// </summary>
        /// <required>Required</required>
        /// <exposure>Public</exposure>
        /// <dataspec>Melmedex.Core/DataModel/DataContainerReference</dataspec>
        /// <acceptedtypes>Melmedex.Core.DataModel.DataContainers.GenericDataContainer with Type="CFXSetupContainer"</acceptedtypes>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Path of CFX Case File to be imported.
        /// </summary>
        /// <required>Required</required>
        /// <exposure>Public</exposure>
        /// <dataspec>Melmedex.Core/DataModel/DataReferenceSpec</dataspec>
        [Parameter]
        public DataReference File;
        /// <summary>
        /// Command execution
        /// </summary>
        /// <param name="context">Command context for getting this object</param>
        public void Execute(IFullContext context)
        {
            string filepath = DataModelHelper.GetProperty<string>(context, File, "LocalLocation");
            
            // This applies the same comma rule as ImportSetup, but to the resolved local path
            // rather than to a path supplied by the caller.
            if (filepath.Contains(","))
            {
                string errmsg =
                    Message.Format("The file \"{0}\" contains comma (,) characters that may cause " +
                                   "issues during CCL processing.  Please remove such characters from the file path and try again.", filepath);
                throw new UserReadableFailureException(errmsg);
            }

            // Get the Container, and then the Input
            DataObjectContainer container =
                context.Project.GetContainerObject(Container, FoundationAddin.ContainerKey)
                    as DataObjectContainer;

            CFXSetupSource CFXInput = null;

            // Only the first CFXSetupSource found among the "CFXSetupProperties" objects is used.
            foreach (DataObject obj in container.GetDataObjectsByType("CFXSetupProperties"))
            {
                if (obj is CFXSetupSource)
                {
                    CFXInput = (CFXSetupSource)obj;
                    break;
                }
            }

            if (CFXInput == null)
            {
                throw new ApplicationException("Could not find CFXSetup entity for Component!");
            }           
            
            DataReference CFXCaseFile = CFXInput.CaseFile;

            // Actually perform the import
            Dictionary<string, object> state = new Dictionary<string, object>();

            string operation = Message.Format("Import CFX Case file");
            context.ProgressMonitor.CanAbort = false;
            context.ProgressMonitor.CanInterrupt = false;
            // The task has 4 units and uses the state dictionary that EndTask later receives.
            // Because abort and interrupt were disabled first, the user cannot cancel it.
            context.ProgressMonitor.BeginTask(operation, 4, state);
            context.ProgressMonitor.TaskStatus = operation;

            // The import must finish before the repository file is registered. If it throws, the
            // file is not registered or linked, and EndTask is still reached.
            try
            {
                CFXInput.ImportSetup(context, filepath);
            }
            finally
            {
                context.ProgressMonitor.EndTask(state);
            }

            // Now make sure our input references the case file
            CFXCaseFile = CFXInput.CaseFile;

            // Create DataReference from specified local path
            DataReference fileType = GetFileTypeQuery.InvokeAndWait(
                context, "CFXPreCase");
            // The repository file is registered with the "CFXPreCase" file type looked up just
            // above.
            DataReference repfileRef = RegisterFileCommand.InvokeAndWait(
                context, null, File, fileType);

            // Associate the file with the Setup container
            AssociateFileWithContainerCommand.InvokeAsync(
                context, repfileRef, Container);
            // The association above is started asynchronously and is not awaited, so
            // RepositoryFile is set without waiting for the link to be made.
            CFXInput.RepositoryFile = repfileRef;

            // Refreshed files are signalled under the container write lock, after RepositoryFile
            // has been set.
            using (context.ContainerWriteLock(Container))
            {
                container.SignalFilesRefreshed();
            }
        }
    }
}
