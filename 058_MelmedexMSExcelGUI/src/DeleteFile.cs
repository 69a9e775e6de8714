/*
 * Deletes the Excel file entity selected in the Data view. From the selected MSExcelFile
 * reference, it queries the Excel setup of the file's container and runs the delete command with
 * both the setup and the file. The item is enabled only when the Excel connection reports that
 * Excel is installed.
 */
using Melmedex.UI.Toolkit;
using Melmedex.Core.Locale;
using Melmedex.UI.Standard;
using Melmedex.UI.Attributes;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.UI.Views;
using Melmedex.UI.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.UI;
using Melmedex.Utilities;
using Melmedex.MSExcel.Core;

namespace Melmedex.MSExcel.GUI
{
    [GuiOperation("Delete File", ImageName = "delete") ]
    [ContextMenuEntry(Priority = 12f, IsDefault = false) ]
    [Visibility(AttributeOptions.EditMenuItem | AttributeOptions.ContextMenuItem | AttributeOptions.LeftPanelMenuItem)]
    [ToggleVisibilityEntityType("MSExcelFile") ]
    [ApplicableView("Data")]
    public class DeleteFile : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            DataReference excelFile = context.View.GetSingleUISelection<DataReference>();

            // The setup is found from the file's container instead of from the selection, so only
            // the file needs to be selected.
            DataReference excelSetup = Queries.GetExcelSetupInvoker.InvokeAndWait(context.CommandContext, excelFile.Container);

            Commands.DeleteFileInvoker.InvokeAndWait(context.CommandContext, excelSetup, excelFile);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            context.Enabled = Singleton<ExcelConnection>.Instance.Installed;
        }
    }
}
