/*
 * Imports a mesh file into a CFX mesh cell from the recently-used-files menu, using either a
 * browsed local path or a repository entry. Invoke shows a status bar message for the whole
 * operation and hands the import to GeneralRecentlyUsedFileOperation.InvokeCore. It then records
 * the file under the "CfxMeshFile" list key. GuiItemCallBack shows the item only for a cell that
 * passes the shared IsVisible checks and is a CFX mesh cell but not a Fluent or Polyflow one.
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
    [RecentlyUsedFiles("CfxMeshFile", HasBrowse = true, HasRepository = true)]
    public class CfxRecentlyUsedFileOperation : RecentlyUsedFilesOperation
    {
        public override void Invoke(GuiOperationContext context)
        {
            using (new StatusBarMessageHelper(context, this, Message.Format("Importing mesh...")))
            {
                string path = GetPath();
                DataReference repositoryFile = GetRepositoryFile();

                GeneralRecentlyUsedFileOperation.InvokeCore(context, path, repositoryFile);
                // The file is recorded only after InvokeCore returns, so an import that throws
                // never adds the file to the recent list.
                RecentlyUsedFilesManager.AddFile(path, repositoryFile, "CfxMeshFile");
            }
        }

        public override string GetFileFilter(GuiOperationContext context)
        {
            return StaticGUIStrings.sc_SelectionFilterImportCFXMeshFiles;
        }

        /// <summary>
        /// A missing system type object hides the item before IsVisible runs. The CFX test plus the
        /// two negated tests keep this item from showing on the same cell as the Fluent, Polyflow
        /// or general import items.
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
                && Addin.IsCFXMeshCell(systemTypeObject)
                && !Addin.IsFluentMeshCell(systemTypeObject)
                && !Addin.IsPolyflowMeshCell(systemTypeObject);
        }
    }
}
