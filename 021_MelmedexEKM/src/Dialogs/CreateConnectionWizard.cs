/*
 * Shows a modal dialog that collects a connection name, server URL, username and password, then
 * creates, saves and opens a named repository connection. The constructor builds the layout from
 * three helper methods, and the text-box handler enables OK only when all four inputs are
 * non-empty. Clicking OK runs Connect, which rejects a duplicate name or an unreachable server,
 * opens a temporary connection to save it under the chosen name, and then has the repository model
 * reopen it by that name. On failure the dialog stays open, showing a red message and an optional
 * exception trace that the details button reveals by growing the dialog.
 */
using System;
using Melmedex.Core.Locale;
using Melmedex.UI.Toolkit;
using Melmedex.Help;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Utilities;
using com.melmedex.ingress.client.api;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.EKM.Dialogs
{
    internal class CreateConnectionWizard : Dialog
    {
        private const int DIALOGWIDTH = 480;
        private const int DIALOGHEIGHT = 400;
        private const int BUTTONWIDTH = 80;
        private const int LINEHEIGHT = 30;
        private const int MARGIN = 6;

        private Button _okButton;
        private Button _showHideButton;
        private TextBox _serverBox;
        private TextBox _userBox;
        private TextBox _passBox;
        private TextBox _nameBox;
        private CheckBox _saveCredentialCheckbox;
        private Label _errorLabel;
        /// <summary>
        /// Tracks whether the exception trace is expanded; it starts false, so the first click on
        /// the details button expands it.
        /// </summary>
        private bool _showException;
        private RichTextBox _infoBox;

        /// <summary>
        /// Trimmed the same way Connect trims the name before saving, so callers read back the name
        /// the connection was stored under.
        /// </summary>
        public string ConnectionName
        {
            get
            {
                return _nameBox.Text.Trim();
            }
        }

        /// <summary>
        /// Lays out the outer grid as margin, content and margin columns. Its rows are the
        /// 320-pixel server panel, the button row, a margin, the stretching hidden trace box and a
        /// final margin.
        /// </summary>
        public CreateConnectionWizard()
        {
            Text = Message.Format("Create a Connection");
            Width = DIALOGWIDTH;
            MinimizeBox = false;
            MaximizeBox = false;

            TableLayoutPanel main = new TableLayoutPanel();
            SetControl(main);
            main.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);
            main.Columns.Add(TableLayoutSizeType.Percent, 100);
            main.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);

            main.Rows.Add(TableLayoutSizeType.Absolute, 320);
            TableLayoutPanel server = CreateServerPanel();
            // Each add takes the row and then the column, as the later calls passing Rows.Count -
            // 1 show, so every control lands in the middle content column.
            main.Controls.Add(server, 0, 1);

            main.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            TableLayoutPanel buttons = CreateButtonPanel();
            // Placing each control at Rows.Count - 1 puts it in the row that was just added, so
            // the rows must be added before their controls.
            main.Controls.Add(buttons, main.Rows.Count - 1, 1);

            main.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            _infoBox = new RichTextBox();
            _infoBox.IsReadOnly = true;
            _infoBox.Visible = false;
            // The trace box gets the only percentage row, so it takes whatever height remains once
            // the dialog is enlarged to show details.
            main.Rows.Add(TableLayoutSizeType.Percent, 100);
            main.Controls.Add(_infoBox, main.Rows.Count - 1, 1);

            main.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            // Height is set after the layout is built, and ShowExceptionPanel restores this same
            // value when details are hidden.
            Height = DIALOGHEIGHT;
        }

        /// <summary>
        /// Builds the upper block with an icon and a bold heading on one row, an instruction text
        /// below it, and the input grid filling the remaining height.
        /// </summary>
        private TableLayoutPanel CreateServerPanel()
        {
            TableLayoutPanel server = new TableLayoutPanel();
            server.Columns.Add(TableLayoutSizeType.Absolute, 15);
            server.Columns.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            server.Columns.Add(TableLayoutSizeType.Percent, 100);
            server.Columns.Add(TableLayoutSizeType.Absolute, 10);

            server.Rows.Add(TableLayoutSizeType.Absolute, 10);

            Label label = new Label();
            label.Image = Gui.Addin.Images["newEKMConnection"];
            label.Alignment = Alignment.Center;

            Label label2 = new Label(Message.Format("Create a connection to an EKM Portal."));
            label2.Font = new Font(label2.Font, FontStyle.Bold);
            label2.Alignment = Alignment.West;

            server.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            server.Controls.Add(label, server.Rows.Count - 1, 1);
            server.Controls.Add(label2, server.Rows.Count - 1, 2);

            Label info = new Label(Message.Format("Enter the URL address of the sign-in page for EKM or Cloud Portal, and then enter your account credentials. If you are unsure about what to enter or are unable to sign in, contact your system administrator."));
            info.Alignment = Alignment.NorthWest;
            server.Rows.Add(TableLayoutSizeType.Absolute, 70);
            server.Controls.Add(info, server.Rows.Count - 1, 2);

            TableLayoutPanel boxes = CreateMiddlePanel();
            server.Rows.Add(TableLayoutSizeType.Percent, 100);
            server.Controls.Add(boxes, server.Rows.Count - 1, 2);

            return server;
        }

        /// <summary>
        /// Builds the label and input grid row by row: name, URL, a URL example hint, username,
        /// password, the save-credentials box, the error label and trailing blank space. Every text
        /// box shares one TextChanged handler, so the OK button state is rechecked after any edit.
        /// </summary>
        private TableLayoutPanel CreateMiddlePanel()
        {
            TableLayoutPanel middle = new TableLayoutPanel();
            middle.Columns.Add(TableLayoutSizeType.Absolute, 70);
            middle.Columns.Add(TableLayoutSizeType.Percent, 100);
            middle.Columns.Add(TableLayoutSizeType.Percent, 10);

            Label label = new Label(Message.Format("Name:"));
            label.Alignment = Alignment.EastCenter;
            _nameBox = new TextBox();
            _nameBox.TextChanged += new TextBoxTextChangedEventDelegate(textBox_TextChanged);
            middle.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            middle.Controls.Add(label, middle.Rows.Count - 1, 0);
            middle.Controls.Add(_nameBox, middle.Rows.Count - 1, 1);

            label = new Label(Message.Format("URL:"));
            label.Alignment = Alignment.EastCenter;
            _serverBox = new TextBox();
            _serverBox.TextChanged += new TextBoxTextChangedEventDelegate(textBox_TextChanged);
            middle.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            middle.Controls.Add(label, middle.Rows.Count - 1, 0);
            middle.Controls.Add(_serverBox, middle.Rows.Count - 1, 1);

            // The example text sits in the input column with no label, so it reads as a hint under
            // the URL box.
            label = new Label(Message.Format("e.g. http://server.domain.com:8080"));
            label.Alignment = Alignment.NorthWest;
            middle.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            middle.Controls.Add(label, middle.Rows.Count - 1, 1);

            label = new Label(Message.Format("Username:"));
            label.Alignment = Alignment.EastCenter;
            _userBox = new TextBox();
            _userBox.TextChanged += new TextBoxTextChangedEventDelegate(textBox_TextChanged);
            middle.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            middle.Controls.Add(label, middle.Rows.Count - 1, 0);
            middle.Controls.Add(_userBox, middle.Rows.Count - 1, 1);

            label = new Label(Message.Format("Password:"));
            label.Alignment = Alignment.EastCenter;
            _passBox = new TextBox();
            _passBox.PasswordMask = true;
            _passBox.TextChanged += new TextBoxTextChangedEventDelegate(textBox_TextChanged);
            middle.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            middle.Controls.Add(label, middle.Rows.Count - 1, 0);
            middle.Controls.Add(_passBox, middle.Rows.Count - 1, 1);

            _saveCredentialCheckbox = new CheckBox(Message.Format("Save Credentials"));
            middle.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            middle.Controls.Add(_saveCredentialCheckbox, middle.Rows.Count - 1, 1);

            // Starts empty; Connect clears it at the start of each attempt and writes any failure
            // message into it.
            _errorLabel = new Label();
            _errorLabel.Alignment = Alignment.NorthWest;
            _errorLabel.ForeColor = Palette.Red;
            middle.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            middle.Controls.Add(_errorLabel, middle.Rows.Count - 1, 1);

            middle.Rows.Add(TableLayoutSizeType.Absolute, 60);

            return middle;
        }

        /// <summary>
        /// Builds one row of buttons: the hidden details toggle at the left, a stretching spacer
        /// column, and then Help, OK and Cancel at a fixed width each.
        /// </summary>
        private TableLayoutPanel CreateButtonPanel()
        {
            TableLayoutPanel buttons = new TableLayoutPanel();
            buttons.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);

            buttons.Columns.Add(TableLayoutSizeType.Absolute, 120);
            _showHideButton = new Button(Message.Format("Show Details >>"));
            _showHideButton.Click += new EventDelegate(showHideButton_Click);
            // Stays hidden until Connect catches an exception and has a trace to show.
            _showHideButton.Visible = false;
            buttons.Controls.Add(_showHideButton, buttons.Rows.Count - 1, buttons.Columns.Count - 1);

            buttons.Columns.Add(TableLayoutSizeType.Percent, 100);

            buttons.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            Button helpButton = new Button(Message.Format("Help"));
            helpButton.Click += new EventDelegate(helpButton_Click);
            buttons.Controls.Add(helpButton, buttons.Rows.Count - 1, buttons.Columns.Count - 1);

            buttons.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            _okButton = new Button(Message.Format("OK"));
            _okButton.Click += new EventDelegate(okButton_Click);
            // Disabled until textBox_TextChanged sees all four required fields filled.
            _okButton.Enabled = false;
            buttons.Controls.Add(_okButton, buttons.Rows.Count - 1, buttons.Columns.Count - 1);

            buttons.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            Button cancelButton = new Button(Message.Format("&Cancel"));
            cancelButton.Click += new EventDelegate(cancelButton_Click);
            buttons.Controls.Add(cancelButton, buttons.Rows.Count - 1, buttons.Columns.Count - 1);

            return buttons;
        }

        /// <summary>
        /// Returns true only when the connection was saved and reopened by name. Every failure path
        /// writes a message to the error label and returns false, leaving the dialog open for
        /// another try.
        /// </summary>
        private bool Connect()
        {
            _errorLabel.Text = string.Empty;
            // The name and URL are trimmed, but the username and password are passed exactly as
            // typed.
            string name = _nameBox.Text.Trim();
            string server = _serverBox.Text.Trim();
            string user = _userBox.Text;
            string pass = _passBox.Text;

            // The duplicate check runs before the wait cursor is set, so a rejected name shows its
            // message with no server call.
            if (ConnectionFactory.HasConnection(name))
            {
                _errorLabel.Text = Message.Format("Connection name already exist");
                return false;
            }

            // The finally block below resets the cursor, so every exit path restores it, including
            // the early return when the server is missing.
            Cursor.Current = Cursors.Wait;
            try
            {
                Uri u = Models.Repository.GetServerUri(server);
                if (!Models.Repository.DoesEkmServerExist(u.ToString()))
                {
                    _errorLabel.Text = Message.Format("Repository server does not exist.");
                    return false;
                }

                // Any current connection on the repository model is closed before the new one is
                // opened.
                Models.RepositoryModel.Instance.CloseConnection();
                Connection connection = ConnectionFactory.Open(u.ToString(), user, pass, null, true);
                try
                {
                    connection.Save(name, _saveCredentialCheckbox.IsChecked);
                }
                finally
                {
                    // The temporary connection is closed whether or not the save succeeds. The
                    // repository model then reopens it through the saved name.
                    connection.Close(false, true);
                }
                Models.RepositoryModel.Instance.OpenConnection(name);
            }
            catch (InvalidCredentialsException ex)
            {
                _errorLabel.Text = Message.Format("Invalid username or password. Please try again.");
                _infoBox.Text = Diagnostics.FullExceptionTrace(ex);
                // Revealing the button does not show the trace yet; the user must click it to
                // expand the dialog.
                _showHideButton.Visible = true;
                return false;
            }
            catch (TooManyConnectionsException ex)
            {
                _errorLabel.Text = Message.Format("Another desktop session exists for the same user.");
                _infoBox.Text = Diagnostics.FullExceptionTrace(ex);
                _showHideButton.Visible = true;
                return false;
            }
            catch (Exception ex)
            {
                // Unexpected failures show the exception's own message in the label, and the full
                // trace goes to the hidden box.
                _errorLabel.Text = Message.Format("Could not create connection: {0}", ex.Message);
                _infoBox.Text = Diagnostics.FullExceptionTrace(ex);
                _showHideButton.Visible = true;
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return true;
        }

        /// <summary>
        /// On failure no result is set, so the dialog stays open with the error shown and the
        /// fields kept for correction.
        /// </summary>
        private void okButton_Click(object sender, EventArgs args)
        {
            if (Connect())
            {
                DialogResult = UI.Toolkit.DialogResult.Ok;
            }
        }

        private void cancelButton_Click(object sender, EventArgs args)
        {
            DialogResult = UI.Toolkit.DialogResult.Cancel;
            Close();
        }

        private void helpButton_Click(object sender, EventArgs args)
        {
            HelpManager.Instance.ShowHelp("WB:ugdt_new_connection");
        }

        /// <summary>
        /// Checks the raw, untrimmed text of the four fields. For example, filling name, URL and
        /// username but leaving the password empty keeps OK disabled, and the save-credentials box
        /// has no effect on it.
        /// </summary>
        private void textBox_TextChanged(object sender, TextBoxTextChangedEventArgs args)
        {
            _okButton.Enabled = !string.IsNullOrEmpty(_nameBox.Text) &&
                !string.IsNullOrEmpty(_serverBox.Text) && !string.IsNullOrEmpty(_userBox.Text) &&
                !string.IsNullOrEmpty(_passBox.Text);
        }

        private void showHideButton_Click(object sender, EventArgs args)
        {
            _showException = !_showException;
            ShowExceptionPanel(_showException);
        }

        /// <summary>
        /// Switches the button caption, trace visibility and dialog height together. Expanding
        /// raises the height from 400 to 550, and that extra space goes to the trace box's
        /// stretching row.
        /// </summary>
        private void ShowExceptionPanel(bool show)
        {
            if (!show)
            {
                _showHideButton.Text = Message.Format("Show Details >>");
                _infoBox.Visible = false;
                Height = DIALOGHEIGHT;
            }
            else
            {
                _showHideButton.Text = Message.Format("Hide Details <<");
                _infoBox.Visible = true;
                Height = 550;
            }
        }
    }
}
