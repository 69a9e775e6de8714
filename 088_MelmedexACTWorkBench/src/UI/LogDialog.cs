/*
 * Shows the extensions log as HTML in a centred 700 by 400 dialog, with buttons to clear the log
 * and to close the dialog.
 */
using Melmedex.ACT.Core.Messages;
using Melmedex.Core.Locale;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.ACT.WorkBench.UI
{
    internal class LogDialog : Dialog
    {
        private HtmlViewer _viewer;

        public LogDialog()
        {
            Initialize();
        }

        private void Initialize()
        {
            var mainPanel = new TableLayoutPanel();
            var buttonsPanel = new TableLayoutPanel();
            _viewer = new HtmlViewer();

            // The viewer fills the relative row, and the buttons panel sits in the fixed 25-unit
            // strip beneath it.
            mainPanel.Rows.Add(TableLayoutSizeType.Relative, 90);
            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 25);
            mainPanel.Columns.Add(TableLayoutSizeType.Relative, 100);
            // Log.ToString is called with true both here and after clearing, so the viewer always
            // gets the same rendering of the log.
            _viewer.Html = Log.ToString(true);

            mainPanel.Controls.Add(_viewer, 0, 0);
            mainPanel.Controls.Add(buttonsPanel, 1, 0);

            // The empty relative first column takes up the space before the Clear and Close
            // buttons.
            buttonsPanel.Rows.Add(TableLayoutSizeType.Percent, 0);
            buttonsPanel.Columns.Add(TableLayoutSizeType.Relative, 100);
            buttonsPanel.Columns.Add(TableLayoutSizeType.Percent, 0);
            buttonsPanel.Columns.Add(TableLayoutSizeType.Percent, 0);
            var clearButton = new Button(Message.Format("Clear"));
            var closeButton = new Button(Message.Format("Close"));

            buttonsPanel.Controls.Add(clearButton, 0, 1);
            buttonsPanel.Controls.Add(closeButton, 0, 2);

            clearButton.Click += ClearButtonClick;
            closeButton.Click += CloseButtonClick;

            Text = Message.Format("Extensions Log File");
            SetControl(mainPanel);
            StartLocation = DialogStartLocation.Center;
            Size = new Size(700, 400);
        }

        private void ClearButtonClick(object sender, EventArgs args)
        {
            // Clearing empties the log, calls LogSession on the now-empty log, and then renders
            // the viewer again; without that last step the dialog would keep showing the old
            // contents.
            Log.Clear();
            Log.LogSession();

            _viewer.Html = Log.ToString(true);
        }

        private void CloseButtonClick(object sender, EventArgs args)
        {
            Close();
        }
    }
}
