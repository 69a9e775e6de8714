using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.Core.DataSpecs;
using Melmedex.CFX.Foundation;
using Melmedex.Core.Locale;
using System;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// Exposed publicly as "ImportSetup" and journaled as the "Import" method of the setup
    /// container. It fails before any change is made if the path holds a comma.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", "Import")]
    [Command("ImportSetup", Namespace = "CFX", Exposure = ExposureLevel.Public)]
    /// <summary>
    /// <para>
    /// Imports CFX Setup data into the CFX-Pre editor from an existing CFX Case file.
    /// </para>
    /// <para>
    /// The Case file's contents will be imported into a new case file within
    /// the project, managed by the Setup component.  This operation is not valid
    /// if the component already contains Setup data.
    /// </para>
    /// </summary>
    public class ImportSetupCommand : ICommand
    {
        /// <summary>
        /// Data Container for a CFX Setup component.
        /// </summary>
        /// <type>parameter Melmedex.Core/DataModel/DataContainerReference</type>
        /// <dtobject>Melmedex.Common/DataModel/DataContainers/CFXSetupContainer</dtobject>
        /// <required>True</required>
        /// <exposure>Public</exposure>
        /// <dataspec>Melmedex.Core/DataModel/DataContainerReference</dataspec>
        /// <acceptedtypes>Melmedex.Core.DataModel.DataContainers.GenericDataContainer with Type="CFXSetupContainer"</acceptedtypes>
        [Parameter(DeprecatedAlias = "Setup")]
        public DataContainerReference Container;

        /// <summary>
        /// Path of CFX Case File to be imported.
        /// </summary>
        /// <type>parameter String</type>
        /// <required>True</required>
        /// <exposure>Public</exposure>
        /// <dataspec>Melmedex.Core/FilePathSpec</dataspec>
        [Parameter(DeprecatedAlias = "File", SpecType = typeof(FilePathSpec))]
        public string FilePath;

        /// <summary>
        /// Command execution
        /// </summary>
        /// <param name="context">Command context for getting this object</param>
        public void Execute(IFullContext context)
        {
            // The check runs before the container lookup, so a bad path is rejected before the
            // project or the progress monitor is touched.
            if (FilePath.Contains(","))
            {
                string errmsg =
                    Message.Format("The file \"{0}\" contains comma (,) characters that cause " +
                                   "issues during CCL processing.  Please remove such characters from the file path and try again.", FilePath);
                throw new UserReadableFailureException(errmsg);
            }

            // Get the Container, and then the Input
            DataObjectContainer container =
                context.Project.GetContainerObject(Container, FoundationAddin.ContainerKey)
                    as DataObjectContainer;

            CFXSetupSource CFXInput = null;

            // Only the first object of type "CFXSetupProperties" that is also a CFXSetupSource is
            // used. Any later matches are ignored.
            foreach (DataObject obj in container.GetDataObjectsByType("CFXSetupProperties"))
            {
                if (obj is CFXSetupSource)
                {
                    CFXInput = (CFXSetupSource)obj;
                    break;
                }
            }

            // A setup container without a CFXSetupSource is treated as an internal fault, not a
            // user error, so it is not raised as a UserReadableFailureException.
            if (CFXInput == null)
            {
                throw new ApplicationException("Could not find CFXSetup entity for Component!");
            }

            DataReference CFXCaseFile = CFXInput.CaseFile;

            // Actually perform the import
            Dictionary<string, object> state = new Dictionary<string, object>();

            string operation = Message.Format("Import CFX Case file");
            // Abort and interrupt are switched off before the task begins, so the import cannot be
            // stopped partway through.
            context.ProgressMonitor.CanAbort = false;
            context.ProgressMonitor.CanInterrupt = false;
            // The task is declared with 4 units, and the same state dictionary must be passed to
            // EndTask.
            context.ProgressMonitor.BeginTask(operation, 4, state);
            context.ProgressMonitor.TaskStatus = operation;

            // If ImportSetup throws, EndTask is still reached.
            try
            {
                CFXInput.ImportSetup(context, FilePath);
            }
            finally
            {
                context.ProgressMonitor.EndTask(state);
            }

            // Now make sure our input references the case file
            CFXCaseFile = CFXInput.CaseFile;
        }
    }
}
