/*
 * Shows an HTML message in a resizable dialog owned by the main window. The dialog is sized to 80%
 * of the primary screen's working area and centred on it. The constructor is private, so the
 * static ShowDXDialog is the only way in: it creates the dialog, fills a one-cell table layout
 * with an HtmlViewer holding the message, shows it, and then positions and focuses it.
 */
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Base;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.DesignXplorer.GUI
{
    class DXDialog : Dialog
    {
        TableLayoutPanel _tableLayoutPanel;
        HtmlViewer _htmlViewer;

        DXDialog() {}

        public static void ShowDXDialog(string title, string message)
        {
            Window window = UIManager.Instance.MainWindow.Window;
            global::Melmedex.UI.Toolkit.Drawing.Rectangle screenSize = Screen.PrimaryScreen.WorkingArea;
            var dialog = new DXDialog();
            dialog.Style = DialogStyle.Resizable;

            // Example: a 1920x1080 working area gives a 1536x864 dialog. The cast drops any
            // fractional pixel.
            int width = (int)(0.8 * screenSize.Width);
            int height = (int)(0.8 * screenSize.Height);
            dialog.Size = new global::Melmedex.UI.Toolkit.Drawing.Size(width, height);

            dialog.Text = title;
            dialog.PopulateDialog(message);
            dialog.Show(window);

            // The centring offsets use only the working-area size. With the numbers above they are
            // (1920-1536)/2 = 192 and (1080-864)/2 = 108.
            dialog.Location = new global::Melmedex.UI.Toolkit.Drawing.Point((screenSize.Width - width) / 2, (screenSize.Height - height) / 2);
            dialog.Focus();
        }

        void PopulateDialog(string message)
        {
            _tableLayoutPanel = new TableLayoutPanel();
            _tableLayoutPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
            _tableLayoutPanel.Rows.Add(TableLayoutSizeType.Percent, 100);

            _htmlViewer = new HtmlViewer();
            LoadMessage(message);
            _tableLayoutPanel.Controls.Add(_htmlViewer, 0, 0);
            SetControl(_tableLayoutPanel);
        }

        void LoadMessage(string message)
        {
            // The message is assigned as HTML without change. The file-info and log-file
            // operations HTML-encode their raw text before they call ShowDXDialog.
            _htmlViewer.Html = message;
        }
    }
}
