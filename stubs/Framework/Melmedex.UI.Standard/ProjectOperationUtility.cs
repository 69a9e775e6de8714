// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Messaging;
using Melmedex.Core.Persistence.Commands;
using Melmedex.Core.Persistence.Queries;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Standard
{
    /// <summary>The checks the host's project operations make before they replace or write a project, asking the user
    /// where it is needed.</summary>
    public static partial class ProjectOperationUtility
    {
        /// <summary>Offers to save the project (Yes saves it, No goes on unsaved, Cancel stops); false where it stops
        /// or the save fails.</summary>
        public static bool OfferToSaveBeforeProceeding(GuiOperationContext context)
        {
            DialogResult answer = new MessageDialog(MessageType.Question, "Save Project",
                "The project has unsaved changes. Do you want to save it before proceeding?", MessageDialogButtons.YesNoCancel).ShowDialog();
            if (answer == DialogResult.Cancel) return false;
            if (answer == DialogResult.No) return true;
            string file = context.Project.FileManager.GetProjectFilePath();
            if (string.IsNullOrEmpty(file) && FileDialog.ShowOpenDialog(null, null, "Project Files (*.wbpj)|*.wbpj", 0, ref file) != DialogResult.OK) return false;
            SaveCommand.InvokeAndWait(context.CommandContext, file, true);
            return true;
        }

        /// <summary>Before the project is replaced by the action: a project with unsaved changes is offered for saving.</summary>
        public static bool ModifiedProjectHandler(GuiOperationContext context, string action)
        {
            if (!IsSaveNeededQuery.InvokeAndWait()) return true;
            return OfferToSaveBeforeProceeding(context);
        }

        /// <summary>Whether a project may be written at the path: where one is there, the user is asked to overwrite it.</summary>
        public static bool ProjectOverwriteCheck(string projectPath)
        {
            if (!File.Exists(projectPath)) return true;
            return new MessageDialog(MessageType.Question, "Overwrite Project",
                "The project " + projectPath + " exists already. Do you want to overwrite it?", MessageDialogButtons.YesNo).ShowDialog() == DialogResult.Yes;
        }

        /// <summary>Whether the project at the path is free: a project another session has open holds a lock file
        /// (&lt;name&gt;_files/.lock) and is refused for the action.</summary>
        public static bool ProjectLockCheck(string projectPath, string action, IFullContext context)
        {
            string lockFile = Path.Combine(FileManager.GetProjectFilesDirectory(projectPath), ".lock");
            if (!File.Exists(lockFile)) return true;
            new MessageDialog(MessageType.Error, "Project Locked", "The project " + projectPath + " is locked by another session; cannot " + action + ".", MessageDialogButtons.OK).ShowDialog();
            return false;
        }

        /// <summary>Reports a file that is in use; false where there is no such failure.</summary>
        public static bool InvalidFileExceptionHandler(InvalidFileOperationException exception, string message, object owner)
        {
            if (exception == null) return false;
            new MessageDialog(MessageType.Error, "Error", message, exception.Message).ShowDialog();
            return true;
        }

        /// <summary>After a failed replacement of the project: the half-loaded project is emptied and the failure shown.</summary>
        public static bool ConditionalResetProject(IFullContext context, Exception exception)
        {
            context.Project.Clear();
            new MessageDialog(MessageType.Error, "Error", exception.Message, MessageDialogButtons.OK).ShowDialog();
            return true;
        }
    }
}
