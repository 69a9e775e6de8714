// Stand-in of the host's parameter manager GUI helper (not in the code base); written from its callers (018's exports).
using Melmedex.UI;
using Melmedex.UI.Toolkit;

namespace Melviren.ParameterManager.Gui
{
    /// <summary>Asks where table data is exported to (a CSV file).</summary>
    public static class ExportDataToCsvFileHelper
    {
        /// <summary>The file the user chose in the save dialog; null where the dialog was cancelled.</summary>
        public static string ShowExportDialog(GuiOperationContext context)
        {
            string fileName;
            return FileDialog.ShowSaveDialog(null, "CSV files (*.csv)|*.csv", 1, out fileName) == DialogResult.OK ? fileName : null;
        }
    }
}
