using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Units;
using Melmedex.ProjectSchematic.Data;
using Melmedex.CFX.CFXCore;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Commands;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// Top-level import command whose only input is FilePath; the new system takes the file name
    /// without extension, so "pump.cas" gives a system named "pump".
    /// </summary>
    [CommandAttribute("ImportSetupFileToNewSystem", Namespace = "CFX")]
    public class ImportSetupFileToNewSystemCommand : ICommand
    {
        public void Execute(IFullContext context)
        {
            // Get system name from filename.
            string systemName = Path.GetFileNameWithoutExtension(FilePath);

            // Show progress
            Dictionary<string, object> info = new Dictionary<string, object>();
            string message = Message.Format("Import CFX Case file");
            // Abort and interrupt are switched off before the task begins, so the user cannot stop
            // the import halfway between creating the system and filling its Setup.
            context.ProgressMonitor.CanAbort = false;
            context.ProgressMonitor.CanInterrupt = false;
            // The task is 100 units in total: 10 go to creating the system and the other 90 go to
            // the sub-monitor handed to the Setup import.
            context.ProgressMonitor.BeginTask(message, 100, info);
            try
            {
            context.ProgressMonitor.TaskDetails = Message.Format("Create new system");
            context.ProgressMonitor.TaskStatus = message;

            // Create the new system.
            DataReference systemRef = Melmedex.CFX.Foundation.Commands.CreateSystemForImportInvoker.InvokeAndWait(
                context, "CFX", systemName, "CFXPhysicsTemplate");
            // The 10 units are reported even when no system comes back.
            context.ProgressMonitor.UpdateTask(10, info);
            ComponentEntity setupEntity;
            // Without a system there is nothing to import into, so the method returns here and
            // the task begun above is ended in the finally block.
            if (systemRef == null)
                return;

            // Import the Setup from the file.
            setupEntity = context.Project.Bind<ComponentEntity>(systemRef);
            // The sub-monitor takes the remaining 90 units, so the Setup import reports its own
            // progress inside this task's total.
            CFXCore.Commands.ImportSetupInvoker.InvokeAndWait(
                context, context.ProgressMonitor.CreateSubProgressMonitor(90), setupEntity.DataContainer, FilePath);

            }
            finally
            {
                context.ProgressMonitor.EndTask(info);
            }
        }

        // Note: This is a command intended to be executed by a Galaxy user
        // by selecting File --> Import --> Import CFX Case File...
        // Hence the Exposure and TypeMapping annotations are removed to
        // ensure this command does no surface elsewhere in the system.
        //
        // Since it is a top-level command, it is not intended to be called directly
        // by a python script or from another command, and has only
        // one parameter: FilePath.

        [Parameter(SpecType=typeof(FilePathSpec))]
        public string FilePath;
    }
}
