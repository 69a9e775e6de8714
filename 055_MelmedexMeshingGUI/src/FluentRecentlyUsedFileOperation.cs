/*
 * Imports a mesh file into a Fluent mesh cell from the recently-used-files menu, using either a
 * browsed local path or a repository entry. Invoke wraps
 * GeneralRecentlyUsedFileOperation.InvokeCore in a status bar message. After the import it records
 * the file under the "FluentMeshFile" list key. GuiItemCallBack shows the item only for a cell
 * that passes the shared IsVisible checks and is a Fluent mesh cell but not a CFX or Polyflow one.
 */
namespace Melmedex.Meshing.GUI
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;
    using Melmedex.Meshing.Core;
    using Melmedex.Meshing.Core.Commands;
    using Melmedex.Meshing.Core.DataModel;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Standard;
    using TargetAttributes = Melmedex.UI.Attributes;
    using Melmedex.Core.FileManagement;
    using Melmedex.Addins.Infrastructure.StaticHelpers;

    [GuiOperation("Import Mesh File...")]
    [ContextMenu(Priority = 4.7f)]
    [RecentlyUsedFiles("FluentMeshFile", HasBrowse = true, HasRepository = true)]
    public class FluentRecentlyUsedFileOperation : RecentlyUsedFilesOperation
    {
        public override void Invoke(GuiOperationContext context)
        {
            using (new StatusBarMessageHelper(context, this, Message.Format("Importing mesh...")))
            {
                string path = GetPath();
                DataReference repositoryFile = GetRepositoryFile();

                GeneralRecentlyUsedFileOperation.InvokeCore(context, path, repositoryFile);
                // The file is added to the list only after InvokeCore completes, so a failed
                // import that throws leaves the list unchanged.
                RecentlyUsedFilesManager.AddFile(path, repositoryFile, "FluentMeshFile");
            }
        }

        public override string GetFileFilter(GuiOperationContext context)
        {
            return StaticGUIStrings.sc_SelectionFilterImportFluentMeshFiles;
        }

        /// <summary>
        /// The item is hidden when no system type object is found. Otherwise it needs IsVisible
        /// plus exactly the Fluent test to be true, which rules out overlap with the sibling import
        /// items that carry the same menu text.
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            SystemTypeObject systemTypeObject = GeneralRecentlyUsedFileOperation.GetSystemTypeObject(context);
            if (systemTypeObject == null)
            {
                context.Visible = false;
                return;
            }
            context.Visible = GeneralRecentlyUsedFileOperation.IsVisible(context) 
                && !Addin.IsCFXMeshCell(systemTypeObject)
                && Addin.IsFluentMeshCell(systemTypeObject) 
                && !Addin.IsPolyflowMeshCell(systemTypeObject);
        }
    }
}
