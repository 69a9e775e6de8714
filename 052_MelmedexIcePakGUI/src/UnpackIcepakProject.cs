/*
 * Imports an Icepak project from a single .tzr archive, chosen through a recently-used-files list
 * kept separately from folder imports. It follows the same steps as the folder import. It does
 * nothing without a selection, and reports an error and removes the entry when the archive is
 * missing. Otherwise it passes the archive path to GuiImportProjectHelper.ImportProject and
 * records it. Visibility uses the same empty-setup-cell check as the folder import.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.IcePak.Commands;
using Melmedex.IcePak.Core;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Standard;
using Melmedex.ProjectSchematic;
using System.IO;
using Melmedex.Core.Locale;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;

namespace Melmedex.IcePak.GUI
{
    [GuiOperation("Import Icepak Project From .tzr", IsNestableOperation = true)]
    [ContextMenu]
    [RecentlyUsedFiles("ImportedIcepakProjectTzr", ImageName = "icepak_setup", FileFilter = "Tar+GZ Files (*.tzr)|*.tzr")]
    public class UnpackIcepakProject : RecentlyUsedFilesOperation
    {
        public override void Invoke(GuiOperationContext operationContext)
        {
            // Get Component selection..
            IComponentSelection selection = operationContext.View.GetSingleUISelection<IComponentSelection>();

            // If nothing selected we return.
            if (selection == null)
                return;

            string path = GetPath();
            // The check uses File.Exists because the source here is an archive file, not a folder.
            if (!File.Exists(path))
            {
                EventManager.FrameworkInstance.PublishAndWait(new StandardErrorEvent("Error", typeof(Addin).ToString(),
                                                                         Message.Format("The specified project does not exist"),
                                                                         Message.Format("The assigned project does not exist anymore in the specified location.The folder might have been renamed, moved or deleted.")));
                // This list key matches the name in the RecentlyUsedFiles attribute above, so
                // stale archive entries are removed from the right list.
                RecentlyUsedFilesManager.DeleteFile(path, GuiImportProjectHelper.ImportableProjectTzrType);
                return;
            }
            GuiImportProjectHelper.ImportProject(operationContext, path);
            // The archive path is recorded only after ImportProject returns.
            RecentlyUsedFilesManager.AddFile(path, GuiImportProjectHelper.ImportableProjectTzrType);
        }

        public override void GuiItemCallBack(GuiInformationContext guiContext)
        {
            guiContext.Visible = GuiImportProjectHelper.IsImportProjectVisible(guiContext);
        }

    }
}
