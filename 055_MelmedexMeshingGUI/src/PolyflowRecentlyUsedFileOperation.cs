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

    /// <summary>
    /// Import entry for Polyflow mesh cells, with its recent-file list kept under
    /// "PolyflowMeshFile".
    /// </summary>
    [GuiOperation("Import Mesh File...")]
    [ContextMenu(Priority = 4.7f)]
    [RecentlyUsedFiles("PolyflowMeshFile", HasBrowse = true, HasRepository = true)]
    public class PolyflowRecentlyUsedFileOperation : RecentlyUsedFilesOperation
    {
        public override void Invoke(GuiOperationContext context)
        {
            using (new StatusBarMessageHelper(context, this, Message.Format("Importing mesh...")))
            {
                string path = GetPath();
                DataReference repositoryFile = GetRepositoryFile();

                // The cell is a Polyflow cell, so the import runs with MeshFileType.POLYFLOW
                // rather than a type from the extension.
                GeneralRecentlyUsedFileOperation.InvokeCore(context, path, repositoryFile);
                // The key must match the RecentlyUsedFiles attribute so the recent list is shared
                // with the menu.
                RecentlyUsedFilesManager.AddFile(path, repositoryFile, "PolyflowMeshFile");
            }
        }

        public override string GetFileFilter(GuiOperationContext context)
        {
            return StaticGUIStrings.sc_SelectionFilterImportPolyflowMeshFiles;
        }

        public override void GuiItemCallBack(GuiInformationContext context)
        {
            SystemTypeObject systemTypeObject = GeneralRecentlyUsedFileOperation.GetSystemTypeObject(context);
            if (systemTypeObject == null)
            {
                context.Visible = false;
                return;
            }
            // Visible only for Polyflow cells that are not also CFX or Fluent cells, so only one
            // import entry appears.
            context.Visible = GeneralRecentlyUsedFileOperation.IsVisible(context) 
                && !Addin.IsCFXMeshCell(systemTypeObject) 
                && !Addin.IsFluentMeshCell(systemTypeObject) 
                && Addin.IsPolyflowMeshCell(systemTypeObject);
        }
    }
}
