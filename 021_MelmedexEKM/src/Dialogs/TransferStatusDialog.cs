/*
 * Shows the progress of the cache transfer identified by FileTransferEventAdapter.Instance.CacheId
 * by polling RepositoryModel's data manager once a second. The constructor builds the layout and a
 * timer; OnShown draws once and starts the timer, and each tick calls Redraw, which maps the
 * numeric cache status onto the status label, error label and progress bar. Polling ends when the
 * status becomes completed or failed, or when the dialog closes.
 */
using Melmedex.Core.Locale;
using Melmedex.EKM.Models;
using Melmedex.UI;
using Melmedex.UI.Toolkit;

namespace Melmedex.EKM.Dialogs
{
    /// <summary>
    /// Dialog showing the status of a cache transfer.
    /// </summary>
    public class TransferStatusDialog : Dialog
    {
        /// <summary>
        /// Height of each line.
        /// </summary>
        const int LINEHEIGHT = 28;

        /// <summary>
        /// Width of buttons.
        /// </summary>
        const int BUTTONWIDTH = 80;

        /// <summary>
        /// Width of the margin.
        /// </summary>
        const int MARGIN = 8;

        /// <summary>
        /// Control to display the status.
        /// </summary>
        Label _statusLabel;

        /// <summary>
        /// Control to display the error message.
        /// </summary>
        Label _errorLabel;

        /// <summary>
        /// Control to display Ok button.
        /// </summary>
        Button _OkButton;

        /// <summary>
        /// Progress bar.
        /// </summary>
        private ProgressBar _progressBar;

        /// <summary>
        /// Update timer.
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// Construtor.
        /// </summary>
        public TransferStatusDialog()
        {
            Text = Message.Format("Cache Transfer Status");
            // The outer layout has one column: a relative row holding the detail grid, then a
            // fixed row for the centred OK button and a bottom margin.
            TableLayoutPanel hlay = new TableLayoutPanel();
            SetControl(hlay);
            hlay.Columns.Add(TableLayoutSizeType.Relative, 100);
            hlay.Rows.Add(TableLayoutSizeType.Relative, 100);

            TableLayoutPanel lay = new TableLayoutPanel();
            hlay.Controls.Add(lay, 0, 0);
            // The first column holds the right-aligned captions at a fixed 92 pixels; the second
            // takes the rest of the width for values.
            lay.Columns.Add(TableLayoutSizeType.Absolute, 92);

            lay.Columns.Add(TableLayoutSizeType.Relative, 100);
            // Height starts at 48 pixels and gains each row's size as it is added, so the dialog
            // height matches the rows.
            int height = 48;
            lay.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            height += MARGIN;

            lay.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            height += LINEHEIGHT;
            var nameLabel = new Label(Message.Format("Project: "));
            nameLabel.Alignment = Alignment.TopRight;
            lay.Controls.Add(nameLabel, lay.Rows.Count - 1, 0);
            // The project path is read once here and is not refreshed by Redraw.
            lay.Controls.Add(new Label(RepositoryModel.Instance.Setting.FilePath), lay.Rows.Count - 1, 1);

            lay.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            height += LINEHEIGHT;
            var statusValue = new Label(Message.Format("Status: "));
            statusValue.Alignment = Alignment.TopRight;
            lay.Controls.Add(statusValue, lay.Rows.Count - 1, 0);
            _statusLabel = new Label();
            lay.Controls.Add(_statusLabel, lay.Rows.Count - 1, 1);

            lay.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            height += LINEHEIGHT;
            var textValue = new Label(Message.Format("Message: "));
            textValue.Alignment = Alignment.TopRight;
            lay.Controls.Add(textValue, lay.Rows.Count - 1, 0);
            _errorLabel = new Label();
            lay.Controls.Add(_errorLabel, lay.Rows.Count - 1, 1);

            // A 0 to 100 range lets Redraw assign PercentComplete directly as a percentage.
            _progressBar = new ProgressBar();
            _progressBar.Minimum = 0;
            _progressBar.Maximum = 100;
            _progressBar.Value = 0;

            lay.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            height += LINEHEIGHT;
            var progresstext = new Label(Message.Format("Progress: "));
            progresstext.Alignment = Alignment.CenterRight;
            lay.Controls.Add(progresstext, lay.Rows.Count - 1, 0);
            lay.Controls.Add(_progressBar, lay.Rows.Count - 1, 1);
            lay.Rows.Add(TableLayoutSizeType.Absolute, MARGIN * 2);
            height += MARGIN * 2;

            hlay.Rows.Add(TableLayoutSizeType.Absolute, MARGIN * 4);
            height += LINEHEIGHT;
            TableLayoutPanel blay = new TableLayoutPanel();
            hlay.Controls.Add(blay, hlay.Rows.Count - 1, 0);
            // Two equal relative columns around the fixed 80-pixel column keep the OK button
            // centred at any dialog width.
            blay.Columns.Add(TableLayoutSizeType.Relative, 50);
            blay.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            blay.Columns.Add(TableLayoutSizeType.Relative, 50);
            blay.Rows.Add(TableLayoutSizeType.Relative, 100);
            _OkButton = new Button(Message.Format("OK"));
            _OkButton.Click += ButtonClickedDelegate;
            blay.Controls.Add(_OkButton, blay.Rows.Count - 1, 1);

            hlay.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            height += MARGIN;

            // Set dialog Size in pixels //
            Width = 480;
            // With the current constants this gives 48 + 8 + 4 * 28 + 16 + 28 + 8 = 220 pixels.
            Height = height;

            // Fires every 1000 ms; it is started in OnShown, not here, so no polling happens
            // before the dialog is visible.
            _timer = new Timer();
            _timer.Interval = 1000;
            _timer.Tick += timer_Tick;
        }

        /// <summary>
        /// Show dialog
        /// </summary>
        public new DialogResult ShowDialog()
        {
            // Without a main window or its underlying window, the dialog is shown with no owner
            // instead of failing.
            if (UIManager.Instance == null || UIManager.Instance.MainWindow == null || ((FrameWindow)UIManager.Instance.MainWindow).Window == null)
                return base.ShowDialog();

            // Otherwise the main frame window becomes the owner, so the dialog is modal to the
            // application.
            return ShowDialog(((FrameWindow)UIManager.Instance.MainWindow).Window);
        }

        /// <summary>
        /// Process the shown dialog events
        /// </summary>
        /// <param name="args">The event data.</param>
        protected override void OnShown(UI.Toolkit.EventArgs args)
        {
            base.OnShown(args);
            // Drawing once before starting the timer shows the current status at once instead of
            // after the first one-second tick.
            Redraw();
            _timer.Start();
        }

        /// <summary>
        /// Process the before closing the dialog event
        /// </summary>
        /// <param name="args">The event data.</param>
        protected override void OnBeforeClose(WindowCloseEventArgs args)
        {
            base.OnBeforeClose(args);
            // Stopping the timer here ends polling even when the transfer is still active at
            // close.
            _timer.Stop();
        }

        /// <summary>
        /// OK button has been clicked.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="args">Event arguments.</param>
        void ButtonClickedDelegate(object sender, UI.Toolkit.EventArgs args)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Timer handler.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="args">Event arguments.</param>
        void timer_Tick(object sender, UI.Toolkit.EventArgs args)
        {
            Redraw();
        }

        private void Redraw()
        {
            // The cache id is read on every call, so a transfer that starts after the dialog opens
            // is picked up on a later tick.
            var cacheId = FileTransferEventAdapter.Instance.CacheId;
            if (string.IsNullOrEmpty(cacheId))
            {
                // With no cache id the controls keep their previous values and the timer keeps
                // running.
                return;
            }

            var status = RepositoryModel.Instance.Repository.DataManager.GetCacheStatus(cacheId);
            // Status values other than 0, 1 and 2 change nothing and leave the timer running.
            switch (status.Status)
            {
                // Active
                case 2:
                    _statusLabel.Text = Message.Format("Active");
                    // Only the staging upload task reports a real percentage; during any other
                    // active task the bar is shown full.
                    if (status.TaskName == "transferusingcache.uploadToEkm.stage")
                    {
                        _progressBar.Value = status.PercentComplete;
                    }
                    else
                    {
                        _progressBar.Value = 100;
                    }
                    break;
                // Completed
                case 0:
                    _statusLabel.Text = Message.Format("Completed");
                    _progressBar.Value = 100;
                    // Completion is final, so polling stops and the last display stays as it is.
                    _timer.Stop();
                    break;
                // Failed
                case 1:
                    _statusLabel.Text = Message.Format("Failed");
                    // On failure the progress bar keeps its last value; only the status and error
                    // message change before polling stops.
                    _errorLabel.Text = status.Error;
                    _timer.Stop();
                    break;
            }
        }
    }
}
