/*
 * Imports a custom real gas property file (.rgp) into the selected VistaTF Setup container. Invoke
 * follows the same dialog flow as the geometry import: it starts in this operation's last-used
 * directory, remembers the chosen file under the class's type name, and then runs the custom real
 * gas import command. GuiItemCallBack hides the entry by default and shows it only when a Setup
 * container is selected and its real gas option reads RealGas.Custom.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.VistaTF.DataModel;
using Melmedex.VistaTF.DataModel.Queries;
using static Melmedex.VistaTF.DataModel.Data.Setup;
using Melmedex.Core.FileManagement;
using Melmedex.VistaTF.DataModel.Commands;

namespace Melmedex.VistaTF.Gui.Gui
{
    [GuiOperation("Import Real Gas...", ImageName = "import", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.HiddenFromGui | AttributeOptions.Default)]
    [ApplicableView(ApplicableViews.ProjectSchematic)]
    [ContextMenuEntry(Priority = 1.1f)]
    public class ImportRealGasFile : IGuiOperation, IGuiOperationContainer
    {
        static readonly string c_FileFilter = "Vista TF Real Gas Files (*.rgp)|*.rgp|All Files (*)|*";
            
        public void Invoke(GuiOperationContext operationContext)
        {
            var dataContainer = GuiAddin.GetSelectedContainerByEntityType(operationContext.View,
              operationContext.Project, "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup");

            if (dataContainer == null) return;

            string fileName;
            // GetType().ToString() gives the full class name, so this importer's remembered
            // directory is separate from the geometry importer's.
            DialogResult result = FileDialog.ShowOpenDialog(operationContext.Workspace.FrameWindow.Window,
              RecentlyUsedFilesManager.GetLastDirectory(GetType().ToString()), c_FileFilter, FileDialogOptions.Default, out fileName);
           
            if (result == DialogResult.OK)
            {
                // The file is recorded before the import, so the directory is remembered for next
                // time even if the import fails.
                RecentlyUsedFilesManager.AddFile(fileName, GetType().ToString());
                ImportCustomRealGasInvoker.InvokeAndWait(operationContext.CommandContext, dataContainer, fileName);
            }
        }
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Starting hidden means every path that does not reach the Custom check below leaves
            // the entry hidden.
            context.Visible = false;
            context.View.GetSingleUISelection<DataReference>();
           
            DataContainerReference dataContainer = GuiAddin.GetSelectedContainerByEntityType(context.View,
              context.QueryContext.Project, "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Setup");

            if (dataContainer != null)
            {
                // The query reads the setup's real gas choice; any option other than Custom leaves
                // the entry hidden.
                RealGas realGas = GetRealGasOptionInvoker.InvokeAndWait(context.QueryContext, dataContainer);

                if (realGas == RealGas.Custom)
                {
                    context.Visible = true;
                    return;
                }
            }
        }
    }
}
