/*
 * Imports a geometry file (.geo) into the selected VistaTF Setup container. Invoke opens the file
 * dialog in the directory this operation last used, records the chosen file with the
 * recently-used-files manager under this class's full type name, and then runs the geometry import
 * command. GuiItemCallBack shows the entry only for a Setup container that has no source under the
 * key "Geometry", so the entry disappears from the menu once geometry is attached.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;
using Melmedex.VistaTF.DataModel;
using Melmedex.UI.Toolkit;
using Melmedex.Core.FileManagement;
using Melmedex.VistaTF.DataModel.Commands;

namespace Melmedex.VistaTF.Gui.Gui
{
    [GuiOperation("Import Geometry...", ImageName = "import", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.HiddenFromGui | AttributeOptions.Default)]
    [ApplicableView(ApplicableViews.ProjectSchematic)]
    [ContextMenuEntry(Priority = 1.1f)]
    public class ImportGeoFile : IGuiOperation, IGuiOperationContainer
    {
        static readonly string c_FileFilter = "Vista TF Geometry Files (*.geo)|*.geo|All Files (*)|*";

        public void Invoke(GuiOperationContext operationContext)
        {
            var dataContainer = GuiAddin.GetSelectedContainerByEntityType(operationContext.View,
                operationContext.Project, "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup");

            if (dataContainer == null) return;

            string fileName;
            // The type name is the key for the remembered directory, so this operation keeps its
            // own last folder apart from other importers.
            DialogResult result = FileDialog.ShowOpenDialog(operationContext.Workspace.FrameWindow.Window,
                RecentlyUsedFilesManager.GetLastDirectory(this.GetType().ToString()), c_FileFilter, FileDialogOptions.Default, out fileName);

            if (result == DialogResult.OK)
            {
                // The file is recorded before the import runs, so it stays in the recently-used
                // list even if the import command then fails.
                RecentlyUsedFilesManager.AddFile(fileName, this.GetType().ToString());
                ImportThroughflowGeometryInvoker.InvokeAndWait(operationContext.CommandContext, dataContainer, fileName);
            }
        }
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            var dataContainer = GuiAddin.GetSelectedContainerByEntityType(guiInformation.View,
               guiInformation.QueryContext.Project, "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup");

            if (dataContainer != null)
            {
                var sources = GetSourcesForContainerQuery.InvokeAndWait(guiInformation.QueryContext, dataContainer);

                // Sources are keyed by name; only the presence of "Geometry" is checked, not what
                // it points to.
                guiInformation.Visible = !sources.ContainsKey("Geometry");
                return;
            }
            guiInformation.Visible = false;
        }
    }
}
