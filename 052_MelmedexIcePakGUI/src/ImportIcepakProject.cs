/*
 * Imports an existing Icepak project folder, chosen through the recently-used-files mechanism,
 * into the selected system. Invoke does nothing when no component is selected. It checks that the
 * folder still exists: if it is gone, it publishes an error and drops the path from the recent
 * list. Otherwise it calls GuiImportProjectHelper.ImportProject, which imports and then opens the
 * editor, and records the path. Visibility depends on the same helper check that the setup cell is
 * selected and holds no model or log.
 */
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.IcePak.Commands;
using Melmedex.IcePak.Core;
using Melmedex.ProjectSchematic;
using Melmedex.UI.Attributes;
using Melmedex.UI.Standard;
using Melmedex.IceUtils;
using Melmedex.Core.Locale;
using Melmedex.UI;


namespace Melmedex.IcePak.GUI
{
    /// <summary>
    /// Operation responsible for handling the "Recent Used Files".
    /// </summary>
    [RecentlyUsedFiles("ImportedIcepakProject", IsFolder = true, ImageName = "icepak_setup")]
    [GuiOperation("Import Icepak Project", IsNestableOperation = true)]
    [ContextMenu]
    public class ImportIcepakProject : RecentlyUsedFilesOperation
    {
        /// <summary>
        /// Invokes this operation on the specified data contexts.
        /// </summary>
        /// <param name="operationContext">The GUI operation context.</param>
        public override void Invoke(GuiOperationContext operationContext)
        {
            // Get Component selection..
            IComponentSelection selection = operationContext.View.GetSingleUISelection<IComponentSelection>();

            // If nothing selected we return.
            if (selection == null)
                return;
            // The path is supplied by the recently-used-files base operation.
            string path = GetPath();
            if (!System.IO.Directory.Exists(path))
            {
                EventManager.FrameworkInstance.PublishAndWait(new StandardErrorEvent("Error", typeof(Addin).ToString(),
                                                                         Message.Format("The specified project does not exist"),
                                                                         Message.Format("The assigned project does not exist anymore in the specified location.The folder might have been renamed, moved or deleted.")));
                // The entry that no longer exists is removed from the folder-import list so it is
                // not offered again.
                RecentlyUsedFilesManager.DeleteFile(path, GuiImportProjectHelper.ImportableProjectType);
                return;
            }

            GuiImportProjectHelper.ImportProject(operationContext, path);
            // The path is recorded only after the import returns, so an import that throws leaves
            // the list unchanged.
            RecentlyUsedFilesManager.AddFile(path, GuiImportProjectHelper.ImportableProjectType);
        }

        public override void GuiItemCallBack(Melmedex.UI.GuiInformationContext guiContext)
        {
            guiContext.Visible = GuiImportProjectHelper.IsImportProjectVisible(guiContext);
        }
    }
}
