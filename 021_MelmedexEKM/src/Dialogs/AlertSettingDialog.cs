/*
 * Lets the user choose which repository alerts to receive for a model object and edit the email
 * address used for them. The constructor builds the layout once and sums the row heights into the
 * window height. Every ShowDialog overload calls RefillDialog first, which reloads the settings
 * and email from the repository into the shared RepositoryModel.Instance.AlertSetting and then
 * into the controls. OK runs SyncData, which writes the check boxes back into that shared setting
 * and accepts the email only if it matches the pattern. Cancel closes without writing anything.
 */
using Melmedex.UI.Toolkit;
using Melmedex.UI.Dialogs;
using Melmedex.EKM.Models;
using System.Text.RegularExpressions;
using com.melmedex.ingress.connector.model;
using UIManager = Melmedex.UI.UIManager;

namespace Melmedex.EKM.Dialogs
{
    internal class AlertSettingDialog : Dialog
    {
        const int LINEHEIGHT = 30;
        const int BUTTONWIDTH = 80;
        const int MARGIN = 8;
        const int INDENT = 4;
        /// <summary>
        /// Read once from the object in the constructor, and used by RefillDialog to disable the
        /// boxes that do not apply.
        /// </summary>
        bool _underVersionControl;
        bool _hasLifecycle;
        TableLayoutPanel _basePanel;
        CheckBox _checkModified;
        CheckBox _checkDownloaded;
        CheckBox _checkInOut;
        CheckBox _checkLifeCycle;
        Button _OkButton;
        TextBox _emailBox;
        /// <summary>
        /// Case-insensitive pattern that needs a dot and a 2 to 4 letter ending after the @. It is
        /// anchored to the whole text, so extra text around an address does not pass.
        /// </summary>
        Regex _emailRegex = new Regex(@"\A[A-Z0-9._%-]+@[A-Z0-9._-]+\.[A-Z]{2,4}\z", RegexOptions.IgnoreCase);
        internal AlertSettingDialog(ModelObject obj)
        {
            // obj is dereferenced right away, so it must not be null.
            _underVersionControl = obj.IsUnderVersionControl();
            _hasLifecycle = obj.HasLifecycle();
            Text = Core.Locale.Message.Format("Alert Settings");
            _basePanel = new TableLayoutPanel();
            SetControl(_basePanel);
            // Sums the row sizes: 16+30+8+120+8+26+30+26+24+30 gives a height of 318. The last
            // margin row is not counted.
            int iheight = 0;
            _basePanel.Columns.Add(TableLayoutSizeType.Absolute, 2 * MARGIN);
            _basePanel.Columns.Add(TableLayoutSizeType.Weighted, 100);
            _basePanel.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);
            // 2 * MARGIN
            _basePanel.Rows.Add(TableLayoutSizeType.Absolute, 2 * MARGIN);
            iheight += 2 * MARGIN;
            // Line
            _basePanel.Rows.Add(TableLayoutSizeType.Relaxed, LINEHEIGHT);
            iheight += LINEHEIGHT;
            _basePanel.Controls.Add(new Label(Core.Locale.Message.Format("Notifiy me by email* when the repository copy of this project is:")), _basePanel.Rows.Count - 1, 1);
            // Empty space
            _basePanel.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            iheight += MARGIN;
            // View
            _basePanel.Rows.Add(TableLayoutSizeType.Relaxed, 120);
            iheight += 120;
            {
                TableLayoutPanel subpanel = new TableLayoutPanel();
                _basePanel.Controls.Add(subpanel, _basePanel.Rows.Count - 1, 1);
                subpanel.Columns.Add(TableLayoutSizeType.Absolute, INDENT);
                subpanel.Columns.Add(TableLayoutSizeType.Weighted, 100);
                // Modified
                subpanel.Rows.Add(TableLayoutSizeType.Relaxed, LINEHEIGHT);
                // The captions come from members of RepositoryAlertSetting, not from the locale
                // messages.
                _checkModified = new CheckBox(Models.RepositoryAlertSetting.Modified);
                subpanel.Controls.Add(_checkModified, subpanel.Rows.Count - 1, 1);
                // Download
                subpanel.Rows.Add(TableLayoutSizeType.Relaxed, LINEHEIGHT);
                _checkDownloaded = new CheckBox(Models.RepositoryAlertSetting.Downloaded);
                subpanel.Controls.Add(_checkDownloaded, subpanel.Rows.Count - 1, 1);
                // CheckInOut
                subpanel.Rows.Add(TableLayoutSizeType.Relaxed, LINEHEIGHT);
                _checkInOut = new CheckBox(Models.RepositoryAlertSetting.Versioned);
                subpanel.Controls.Add(_checkInOut, subpanel.Rows.Count - 1, 1);
                // LifeCycle
                subpanel.Rows.Add(TableLayoutSizeType.Relaxed, LINEHEIGHT);
                _checkLifeCycle = new CheckBox(Models.RepositoryAlertSetting.LifeCycleChanged);
                subpanel.Controls.Add(_checkLifeCycle, subpanel.Rows.Count - 1, 1);
            }
            // Empty space
            _basePanel.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            iheight += MARGIN;
            // Email label
            string uname = RepositoryModel.Instance.User;
            _basePanel.Rows.Add(TableLayoutSizeType.Relaxed, 26);
            iheight += 26;
            _basePanel.Controls.Add(new Label(Core.Locale.Message.Format("*The current email address for you (user name \"{0}\") is:", uname)), _basePanel.Rows.Count - 1, 1);
            
            // Email
            _basePanel.Rows.Add(TableLayoutSizeType.Relaxed, LINEHEIGHT);
            iheight += LINEHEIGHT;
            {
                // Email
                TableLayoutPanel subpanel = new TableLayoutPanel();
                _basePanel.Controls.Add(subpanel, _basePanel.Rows.Count - 1, 1);
                subpanel.Rows.Add(TableLayoutSizeType.Relaxed, LINEHEIGHT);
                subpanel.Columns.Add(TableLayoutSizeType.Absolute, INDENT);
                subpanel.Columns.Add(TableLayoutSizeType.Weighted, 100);
                // The third column stays empty.
                subpanel.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
                _emailBox = new TextBox();
                subpanel.Controls.Add(_emailBox, subpanel.Rows.Count - 1, 1);
                // Validates when editing ends but only warns; the text is kept, and SyncData
                // checks it again on OK.
                _emailBox.TextFinalized += EmailBoxTextFinalizedDelegate;
            }

            // Email hint
            _basePanel.Rows.Add(TableLayoutSizeType.Relaxed, 26);
            iheight += 26;
            _basePanel.Controls.Add(new Label(Core.Locale.Message.Format("Note: To set alert frequency, use Settings -> Alerts in the EKM web client.")), _basePanel.Rows.Count - 1, 1);

            // Empty space
            _basePanel.Rows.Add(TableLayoutSizeType.Absolute, 3 * MARGIN);
            iheight += 3 * MARGIN;
            // Line with OK and Cancel
            _basePanel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            iheight += LINEHEIGHT;
            // OK Cancel
            {
                TableLayoutPanel buttonpanel = new TableLayoutPanel();
                _basePanel.Controls.Add(buttonpanel, _basePanel.Rows.Count - 1, 1);
                buttonpanel.Rows.Add(TableLayoutSizeType.Relaxed, 34);
                buttonpanel.Columns.Add(TableLayoutSizeType.Weighted, 50);
                buttonpanel.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
                {
                    Button button = new Button(Core.Locale.Message.Format("OK"));
                    // The columns are weighted 50, OK, margin, Cancel and weighted 50, so the
                    // button pair is centered, with OK in column 1 and Cancel in column 3.
                    buttonpanel.Controls.Add(button, 0, buttonpanel.Columns.Count - 1);
                    // The shared click handler casts Tag to bool to tell OK from Cancel, so both
                    // buttons must carry a bool Tag.
                    button.Tag = true;
                    button.Focus();
                    button.Click += ButtonClickedDelegate;
                    _OkButton = button;
                }

                buttonpanel.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);
                buttonpanel.Columns.Add(TableLayoutSizeType.Relaxed, BUTTONWIDTH);
                {
                    Button button = new Button(Core.Locale.Message.Format("Cancel"));
                    buttonpanel.Controls.Add(button, 0, buttonpanel.Columns.Count - 1);
                    button.Tag = false;
                    button.Click += ButtonClickedDelegate;
                }
                buttonpanel.Columns.Add(TableLayoutSizeType.Weighted, 50);
            }
            // This bottom margin row is not added to iheight.
            _basePanel.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            Width = 512;
            Height = iheight;
        }

        public new DialogResult ShowDialog()
        {
            // Reloading before each show drops any choices left from an earlier show that were not
            // saved.
            RefillDialog();
            if (UIManager.Instance == null || UIManager.Instance.MainWindow == null || UIManager.Instance.MainWindow.Window == null)
            {
                return base.ShowDialog();
            }
            else
            {
                return base.ShowDialog(UIManager.Instance.MainWindow.Window);
            }
        }
        public new DialogResult ShowDialog(Window parent)
        {
            if (parent == null)
            {
                // Delegating here refills only once, because the parameterless overload calls
                // RefillDialog itself.
                return ShowDialog();
            }

            RefillDialog();
            return base.ShowDialog(parent);
        }
        public new DialogResult ShowDialog(Dialog dialog)
        {
            if (dialog == null)
            {
                return ShowDialog();
            }
            else
            {
                RefillDialog();
                return base.ShowDialog(dialog);
            }
        }
        internal void RefillDialog()
        {
            // Replaces the shared AlertSetting object with one fetched for the current file path,
            // then sets its Email from the user's repository address.
            RepositoryModel.Instance.AlertSetting = RepositoryModel.Instance.Repository.GetAlerts(RepositoryModel.Instance.Setting.FilePath);
            RepositoryModel.Instance.AlertSetting.Email = RepositoryModel.Instance.Repository.GetUserEmailAddress();
            // Reset
            RepositoryAlertSetting setting = RepositoryModel.Instance.AlertSetting;
            _checkModified.IsChecked = setting.GetReceiveModifiedAlerts();
            _checkDownloaded.IsChecked = setting.GetReceiveDownloadAlerts();
            _checkInOut.IsChecked = setting.GetReceiveVersionControlAlerts();
            _checkLifeCycle.IsChecked = setting.GetReceiveLifecycleAlerts();
            
            if (_emailBox != null)
            {
                _emailBox.Text = setting.Email;
            }

            // Only disables; a disabled box still shows, and SyncData still writes, the value read
            // from the setting.
            if (!_underVersionControl)
            {
                _checkInOut.Enabled = false;
            }
            if (!_hasLifecycle)
            {
                _checkLifeCycle.Enabled = false;
            }
        }
        bool SyncData()
        {
            // Sync
            RepositoryModel.Instance.AlertSetting.SetReceiveModifiedAlerts(_checkModified.IsChecked);
            RepositoryModel.Instance.AlertSetting.SetReceiveDownloadAlerts(_checkDownloaded.IsChecked);
            RepositoryModel.Instance.AlertSetting.SetReceiveVersionControlAlerts(_checkInOut.IsChecked);
            RepositoryModel.Instance.AlertSetting.SetReceiveLifecycleAlerts(_checkLifeCycle.IsChecked);
            if (_emailBox != null)
            {
                var text = _emailBox.Text;
                // An empty box, text without an @, or text whose last part after the final dot is
                // not 2 to 4 letters (a digit or five letters, for example) fails the match.
                if (!_emailRegex.IsMatch(text))
                {
                    new MessageDialog(Core.Messaging.MessageType.Warning, Core.Locale.Message.Format("Invalid email address. Please type in a valid one.")).ShowDialog(this);
                    // Returning false makes ButtonClickedDelegate return before setting
                    // DialogResult, so the dialog stays open for a correction.
                    return false;
                }
                // The shared setting gets the text exactly as typed.
                RepositoryModel.Instance.AlertSetting.Email = text;
                return true;
            }
            return true;
        }
        void EmailBoxTextFinalizedDelegate(object sender, TextBoxTextFinalizedEventArgs args)
        {
            // Only warns; the text stays in the box.
            if (!_emailRegex.IsMatch(args.Text))
            {
                new MessageDialog(Core.Messaging.MessageType.Warning, Core.Locale.Message.Format("Invalid email address. Please type in a valid one.")).ShowDialog(this);
            }
        }
        void ButtonClickedDelegate(object sender, EventArgs args)
        {
            // A sender that is not a Button is ignored.
            Button button = sender as Button;
            if (button == null)
            {
                return;
            }
            bool ok = (bool)button.Tag;
            if (!ok)
            {
                // Cancel closes without calling SyncData, so the shared setting keeps what
                // RefillDialog loaded.
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }
            if(!SyncData())
            {
                 return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
