/*
 * Reloads the Excel file selected in the Data view through ReloadInvoker. When the command passes
 * back a no-range error text through its Output, that text is shown with
 * AddFile.ShowNoRangeErrorMessage. The menu item is enabled only when ExcelConnection reports
 * Excel as installed.
 */
using Melmedex.UI.Views;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.MSExcel.Commands;
using Melmedex.Core.Commands;
using Melmedex.Utilities;
using Melmedex.MSExcel.Core;
using Melmedex.UI.Toolkit;
using Melmedex.UI;
using System.Windows.Forms;
using Melmedex.MSExcel.DataModel;

namespace Melmedex.MSExcel.GUI
{
    [GuiOperation("Reload File", ImageName = "refreshRequired")]
    [Visibility(AttributeOptions.DuringEditing | AttributeOptions.DuringSimulation | AttributeOptions.AfterRestoreFromArchive)]
    [ApplicableView("Data")]
    [ToggleVisibilityEntityType("MSExcelFile")]
    [ContextMenuEntry(Priority = 12.01f, IsDefault = false)]
    public class ReloadFile : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            // The selection is passed to the command as it is, with no null or type check.
            DataReference currentSelectedFileSystem = context.View.GetSingleUISelection<DataReference>();
            Output<string> output = new Output<string>();
            ReloadInvoker.InvokeAndWait(context.CommandContext, currentSelectedFileSystem, output);

            // A null or empty string means the reload found no range problem; any other text is
            // shown to the user.
            string noRangeError = output.Get();
            if (string.IsNullOrEmpty(noRangeError))
                return;

            AddFile.ShowNoRangeErrorMessage(noRangeError);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Hidden items are left untouched; for visible ones only Enabled is changed, and it
            // follows whether Excel is installed.
            if (!context.Visible)
                return;
            context.Enabled = Singleton<ExcelConnection>.Instance.Installed;
        }
    }
}
