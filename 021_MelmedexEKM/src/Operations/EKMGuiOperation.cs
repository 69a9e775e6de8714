/*
 * Base class for EKM GUI operations. Its default Invoke does nothing, and it supplies
 * IsProjectValid, a precondition check that subclasses can call before acting on the loaded
 * project.
 */
namespace Melmedex.EKM.Operations
{
    using System.IO;
    using Melmedex.Core.FileManagement;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.Persistence.Queries;
    using Melmedex.UI;
    using Melmedex.UI.Dialogs;
    using Melmedex.UI.Toolkit;

    /// <summary>
    /// Base class for the EKM gui operations, usefull to hide details.
    /// </summary>
    public abstract class EkmGuiOperation : GuiOperation
    {
        /// <summary>
        /// Invokes the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void Invoke(GuiOperationContext context) { }

        /// <summary>
        /// Determines whether the loaded project can be used.
        /// </summary>
        /// <param name="context">The context.</param>
        protected bool IsProjectValid(GuiOperationContext context)
        {
            // A missing project fails silently; each of the remaining checks shows a warning
            // before returning false.
            if (null == context.Project)
            {
                return false;
            }

            // The project counts as unsaved when it has no project file or the save-needed query
            // reports pending changes.
            bool dirty = IsSaveNeededQuery.InvokeAndWait();

            FileManager fileManager = context.Project.FileManager;
            if (null == fileManager.GetProjectFile() || true == dirty)
            {
                new MessageDialog(
                    MessageType.Warning,
                    Melmedex.Core.Locale.Message.Format(
                    "The project contains one or more files that have not been saved. Please save the project and try again.")).ShowDialog();
                return false;
            }

            // The project file must exist on disk, not just be recorded by the file manager.
            if (false == File.Exists(fileManager.GetProjectFilePath()))
            {
                new MessageDialog(
                    MessageType.Warning,
                    Melmedex.Core.Locale.Message.Format(
                    "The project file path does not exist: {0}",
                    fileManager.GetProjectFilePath())).ShowDialog();
                return false;
            }

            // The project files directory is derived from the project file path and must also
            // exist.
            string dir = FileManager.GetProjectFilesDirectory(fileManager.GetProjectFilePath());
            if (false == Directory.Exists(dir))
            {
                new MessageDialog(
                    MessageType.Warning,
                    Melmedex.Core.Locale.Message.Format(
                    "The project files directory does not exist: {0}.",
                    dir)).ShowDialog();
                return false;
            }

            // True only when all four checks pass.
            return true;

        }
    }
}
