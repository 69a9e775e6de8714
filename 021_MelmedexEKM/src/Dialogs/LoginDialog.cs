/*
 * Collects a username, a password and a save-credentials choice for one named connection, then
 * tries to open it through RepositoryModel.Instance.OpenConnection. The constructor builds the
 * whole layout once, and two helpers fill the credential grid and the button strip. Text-change
 * and activation events keep the OK button enabled only while both boxes hold text. OK or Enter
 * runs Connect, which closes the dialog with DialogResult.Ok on success; on failure it stays open
 * with an error line and a collapsed exception trace. The trace area is shown or hidden by
 * switching the dialog between two precomputed heights.
 */
using System;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Utilities;
using Melmedex.EKM.Gui;
using Melmedex.EKM.Models;
using Melmedex.Core.Locale;
using Melmedex.Core;
using com.melmedex.ingress.client.api;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.EKM.Dialogs
{
    internal class LoginDialog : Dialog
    {
        /// <summary>
        /// Pixel sizes for widths and row heights; _height1 and _height2 are summed from MARGIN and
        /// LINEHEIGHT, so changing these moves both dialog heights.
        /// </summary>
        private int DIALOGWIDTH = 480;
        private int BUTTONWIDTH = 80;
        private int LINEHEIGHT = 30;
        private int MARGIN = 6;

        /// <summary>
        /// Toggled by the details button; true while the trace box is shown.
        /// </summary>
        private bool _showException = false;
        private string _connectionName;
        /// <summary>
        /// Internal, so code elsewhere in the assembly can reach these three input controls
        /// directly.
        /// </summary>
        internal TextBox _userBox;
        internal TextBox _passBox;
        internal CheckBox _saveCredentialCheckbox;
        private Label _errorLabel;
        private Label _imageLabel;
        private Button _showHideButton;
        private Button _okButton;
        private RichTextBox _infoBox;

        /// <summary>
        /// _height1 is the dialog height without the trace box and _height2 the height with it;
        /// ShowExceptionPanel switches Height between them.
        /// </summary>
        private int _height1;
        private int _height2;

        public LoginDialog()
        {
            this.Text = Message.Format("Open Connection");
            this.Width = DIALOGWIDTH;

            //Prevent user from maximize and minimize the "Login" dialog. This action can break the alignment the the dialog.
            this.MinimizeBox = false;
            this.MaximizeBox = false;

            TableLayoutPanel guiPanel = new TableLayoutPanel();
            this.SetControl(guiPanel);

            guiPanel.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);
            guiPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
            guiPanel.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);

            // Trace: this starts at 6*7+3 = 45. The top margin makes it 51, the header row 81, the
            // credential grid 231 and the button row 261. The spacer then gives _height1 = 267.
            _height1 = MARGIN * 7 + 3;
            guiPanel.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            _height1 = _height1 + MARGIN;

            _imageLabel = new Label();
            _imageLabel.Image = Addin.Images["manageConnections"];
            _imageLabel.Alignment = Alignment.MiddleLeft;
            _imageLabel.Text = "        " + Message.Format("Enter credentials for EKM connection:");
            _imageLabel.Font = new Melmedex.UI.Toolkit.Drawing.Font(_imageLabel.Font, FontStyle.Bold);
            guiPanel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            // Rows.Count - 1 places the control in the row just added, and column 1 is the stretch
            // column between the two margins.
            guiPanel.Controls.Add(_imageLabel, guiPanel.Rows.Count - 1, 1);

            _height1 = _height1 + LINEHEIGHT;
            TableLayoutPanel topPanel = CreateTopPanel();
            guiPanel.Rows.Add(TableLayoutSizeType.Absolute, 150);
            guiPanel.Controls.Add(topPanel, guiPanel.Rows.Count - 1, 1);

            _height1 = _height1 + 150;
            TableLayoutPanel buttonsPanel = CreateButtonPanel();
            guiPanel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            guiPanel.Controls.Add(buttonsPanel, guiPanel.Rows.Count - 1, 1);

            _height1 = _height1 + LINEHEIGHT;
            guiPanel.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            _height1 = _height1 + MARGIN;

            // The read-only trace box sits in a row below _height1, so at the starting height it
            // lies outside the visible area until ShowExceptionPanel grows the dialog.
            _infoBox = new RichTextBox();
            _infoBox.IsReadOnly = true;
            _infoBox.Visible = false;
            guiPanel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT*5);
            guiPanel.Controls.Add(_infoBox, guiPanel.Rows.Count - 1, 1);
            // 267 + 150 = 417; the final margin row below brings _height2 to 423.
            _height2 = _height1 + LINEHEIGHT * 5;

            //final
            guiPanel.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            _height2 = _height2 + MARGIN;

            this.KeyDown += new KeyEventDelegate(KeyDownDelegate);
            //This event need for setting focus on the "Username" boxes
            this.Activated += new EventDelegate(LoginDialog_Activated);
            // Starts collapsed, so only the credential part is visible.
            this.Height = _height1;
        }

        /// <summary>
        /// Stores the name that Connect passes on and appends it to the header. The leading spaces
        /// match the constructor, so the text starts at the same place beside the icon.
        /// </summary>
        internal void SetConnectionName(string name)
        {
            _imageLabel.Text = "        " + Message.Format("Enter credentials for EKM connection: ") + name;
            _connectionName = name;
        }

        internal void SetUserName(string userName)
        {
            _userBox.Text = userName;
        }

        /// <summary>
        /// Replaces the red error line in the credential grid; Connect overwrites it on any
        /// failure.
        /// </summary>
        internal void SetWaringMessage(string message)
        {
            _errorLabel.Text = message;
        }

        /// <summary>
        /// Columns are a 10-pixel gutter, a 75-pixel label column, a stretch column for inputs and
        /// a 50-pixel right gap; labels go in column 1 and inputs in column 2. Rows are a 10-pixel
        /// spacer, three 30-pixel rows, a 90-pixel error row and a 60-pixel trailing row.
        /// </summary>
        private TableLayoutPanel CreateTopPanel()
        {
            int lineHeight = 30;
            TableLayoutPanel topPanel = new TableLayoutPanel();
            topPanel.Columns.Add(TableLayoutSizeType.Absolute, 10);
            topPanel.Columns.Add(TableLayoutSizeType.Absolute, 75);
            topPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
            topPanel.Columns.Add(TableLayoutSizeType.Absolute, 50);

            topPanel.Rows.Add(TableLayoutSizeType.Absolute, 10);
            Label label = new Label(Message.Format("Username:"));
            label.Alignment = Alignment.MiddleRight;
            _userBox = new TextBox();
            // Both boxes share one handler, so any edit re-checks whether OK may be enabled.
            _userBox.TextChanged += new TextBoxTextChangedEventDelegate(textBox_TextChanged);
            topPanel.Rows.Add(TableLayoutSizeType.Absolute, lineHeight);
            topPanel.Controls.Add(label, topPanel.Rows.Count - 1, 1);
            topPanel.Controls.Add(_userBox, topPanel.Rows.Count - 1, 2);

            label = new Melmedex.UI.Toolkit.Label(Message.Format("Password:"));
            label.Alignment = Alignment.MiddleRight;
            _passBox = new TextBox();
            _passBox.PasswordMask = true;
            _passBox.TextChanged += new TextBoxTextChangedEventDelegate(textBox_TextChanged);
            topPanel.Rows.Add(TableLayoutSizeType.Absolute, lineHeight);
            topPanel.Controls.Add(label, topPanel.Rows.Count - 1, 1);
            topPanel.Controls.Add(_passBox, topPanel.Rows.Count - 1, 2);

            _saveCredentialCheckbox = new CheckBox(Message.Format("Save Credentials"));
            topPanel.Rows.Add(TableLayoutSizeType.Absolute, lineHeight);
            topPanel.Controls.Add(_saveCredentialCheckbox, topPanel.Rows.Count - 1, 2);

            _errorLabel = new Melmedex.UI.Toolkit.Label("Error message here:");
            _errorLabel.Alignment = Alignment.TopLeft;
            _errorLabel.ForeColor = Palette.Red;
            topPanel.Rows.Add(TableLayoutSizeType.Absolute, lineHeight * 3);
            topPanel.Controls.Add(_errorLabel, topPanel.Rows.Count - 1, 2);
            topPanel.Rows.Add(TableLayoutSizeType.Absolute, lineHeight * 2);
            return topPanel;
        }

        /// <summary>
        /// Columns are added one at a time, and each button goes into the column just added. The
        /// order is a 120-pixel details column (80 * 1.5), then a stretch column that pushes the
        /// rest to the right edge, then 80-pixel OK and Cancel columns.
        /// </summary>
        private TableLayoutPanel CreateButtonPanel()
        {
            TableLayoutPanel buttonsPanel = new TableLayoutPanel();
            buttonsPanel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);

            buttonsPanel.Columns.Add(TableLayoutSizeType.Absolute, (int)(BUTTONWIDTH * 1.5));
            _showHideButton = new Button(Message.Format("Show Details >>"));
            _showHideButton.Click += new EventDelegate(showHideButton_Click);
            // Hidden until Connect fails and fills the trace box.
            _showHideButton.Visible = false;
            buttonsPanel.Controls.Add(_showHideButton, buttonsPanel.Rows.Count - 1, buttonsPanel.Columns.Count-1);

            buttonsPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
            buttonsPanel.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            _okButton = new Button(Message.Format("&OK"));
            _okButton.Click += new EventDelegate(okButton_Click);
            buttonsPanel.Controls.Add(_okButton, buttonsPanel.Rows.Count - 1, buttonsPanel.Columns.Count - 1);

            buttonsPanel.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            Button cancelButton = new Button(Message.Format("&Cancel"));
            cancelButton.Click += new EventDelegate(cancelButton_Click);
            buttonsPanel.Controls.Add(cancelButton, buttonsPanel.Rows.Count - 1, buttonsPanel.Columns.Count - 1);

            return buttonsPanel;
        }

        /// <summary>
        /// Enabled only when both boxes are non-empty; null or empty text in either one disables
        /// OK.
        /// </summary>
        private void EnableOKButton()
        {
            if (!String.IsNullOrEmpty(_userBox.Text) && !String.IsNullOrEmpty(_passBox.Text))
            {
                _okButton.Enabled = true;
                return;
            }

            _okButton.Enabled = false;
        }

        private void ShowExceptionPanel(bool show)
        {
            if (show == false)
            {
                _showHideButton.Text = Message.Format("Show Details >>");
                _infoBox.Visible = false;
                this.Height = _height1;
            }
            else
            {
                _showHideButton.Text = Message.Format("Hide Details <<");
                _infoBox.Visible = true;
                this.Height = _height2;
            }
            
        }

        /// <summary>
        /// Runs on activation to focus the username box and to set the OK state, so text set before
        /// display, such as through SetUserName, is counted.
        /// </summary>
        private void LoginDialog_Activated(object sender, EventArgs args)
        {
            _userBox.Focus();
            EnableOKButton();
        }

        private void textBox_TextChanged(object sender, TextBoxTextChangedEventArgs args)
        {
            EnableOKButton();
        }

        private void showHideButton_Click(object sender, EventArgs args)
        {
            _showException = !_showException;
            ShowExceptionPanel(_showException);
        }

        private void okButton_Click(object sender, EventArgs args)
        {
            Connect();
        }

        /// <summary>
        /// The wait cursor covers the blocking call, and finally restores it whether the call
        /// succeeds or throws. Success sets Ok and closes; any failure leaves the dialog open for
        /// another try.
        /// </summary>
        private void Connect()
        {
            Cursor.Current = Cursors.Wait;
            try
            {
                RepositoryModel.Instance.OpenConnection(_connectionName, _userBox.Text, _passBox.Text, _saveCredentialCheckbox.IsChecked);
                this.DialogResult = DialogResult.Ok;
                this.Close();
            }
            catch (InvalidCredentialsException e)
            {
                // Rejected credentials get their own message; this catch must stay before the
                // general one, because C# rejects a base-type catch placed ahead of a derived one.
                // Both paths fill the trace and reveal the details button but leave the trace
                // collapsed.
                _errorLabel.Text = Message.Format("Invalid username or password. Please try again.");
                _infoBox.Text = Melmedex.Utilities.Diagnostics.FullExceptionTrace(e);
                _showHideButton.Visible = true;
            }
            catch (Exception e)
            {
                // Any other failure names the connection through the {0} placeholder.
                _errorLabel.Text = Message.Format("Could not open connection: " + "{0}" , _connectionName);
                _infoBox.Text = Melmedex.Utilities.Diagnostics.FullExceptionTrace(e);
                _showHideButton.Visible = true;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void cancelButton_Click(object sender, EventArgs args)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Enter connects only while OK is enabled, so it acts like clicking OK; Escape cancels
        /// like the Cancel button.
        /// </summary>
        private void KeyDownDelegate(object sender, KeyEventArgs args)
        {
            if (args.KeyCode == Keys.Enter)
            {
                if (_okButton.Enabled)
                {
                    Connect();
                }
            }
            else if (args.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }
    }
}
