/*
 * Builds a dialog panel that collects a connection name, a server URL, a username, a password and
 * a save-credentials choice. The constructor lays out a four-column table with an icon and bold
 * title row, a fixed-height description row and a nested input table from CreateMiddlePanel. All
 * four text boxes share one handler that raises the panel's own TextChanged, so a host can recheck
 * TextBoxFilled after each edit. The read-only properties return the current box contents, and
 * only Server trims whitespace.
 */
using Melmedex.Core.Locale;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using System;

namespace Melmedex.EKM.Dialogs
{
    internal class ServerAddressPanel : BasePanel
    {
        #region Private Fields

        /// <summary>
        /// Pixel height of each title and input row, and also the width of the icon column.
        /// </summary>
        private const int LineHeight = 30;

        private TextBox _serverBox;

        private TextBox _userBox;

        private TextBox _passBox;

        private TextBox _nameBox;

        private CheckBox _saveCredentialCheckbox;

        #endregion Private Fields

        #region Public Events

        /// <summary>
        /// Raised after an edit in any of the four text boxes but not the checkbox; the sender is
        /// this panel, not the box that changed.
        /// </summary>
        public event EventHandler TextChanged;

        #endregion Public Events

        #region Public Properties

        public string ConnectionName
        {
            get
            {
                return this._nameBox.Text;
            }
        }

        public string Server
        {
            get
            {
                // Trimmed so that stray spaces around a pasted URL are dropped, while the other
                // properties return text exactly as typed.
                return this._serverBox.Text.Trim();
            }
        }

        public string User
        {
            get
            {
                return this._userBox.Text;
            }
        }

        public string Pass
        {
            get
            {
                return this._passBox.Text;
            }
        }

        public bool CredentialsSaved
        {
            get
            {
                return this._saveCredentialCheckbox.IsChecked;
            }
        }

        public bool TextBoxFilled
        {
            get
            {
                // Tests the untrimmed text, so a URL box holding only spaces counts as filled even
                // though Server would then return an empty string.
                return !string.IsNullOrEmpty(this._nameBox.Text)
                    && !string.IsNullOrEmpty(this._serverBox.Text)
                    && !string.IsNullOrEmpty(this._userBox.Text)
                    && !string.IsNullOrEmpty(this._passBox.Text);
            }
        }

        #endregion Public Properties

        #region Public Constructors

        public ServerAddressPanel()
        {
            // Columns are a 15-pixel left margin, an icon column, a text column taking all
            // remaining width and a 10-pixel right margin, with a 10-pixel spacer row on top.
            this.Columns.Add(TableLayoutSizeType.Pixel, 15);
            this.Columns.Add(TableLayoutSizeType.Pixel, LineHeight);
            this.Columns.Add(TableLayoutSizeType.Percent, 100);
            this.Columns.Add(TableLayoutSizeType.Pixel, 10);
            this.Rows.Add(TableLayoutSizeType.Pixel, 10);

            Melmedex.UI.Toolkit.Label iconLabel = new Melmedex.UI.Toolkit.Label();
            iconLabel.Image = Melmedex.EKM.Gui.Addin.Images["newEKMConnection"];
            iconLabel.Alignment = Alignment.Center;

            Melmedex.UI.Toolkit.Label titleLabel = new Melmedex.UI.Toolkit.Label(Message.Format("Create a connection to an EKM Portal."));
            titleLabel.Font = new Font(titleLabel.Font, FontStyle.Bold);
            titleLabel.Alignment = Alignment.Left;
            this.Rows.Add(TableLayoutSizeType.Pixel, LineHeight);
            // Controls.Add takes the row first and the column second, and Rows.Count - 1 targets
            // the row just added, so each Rows.Add must come before the controls placed in it.
            this.Controls.Add(iconLabel, this.Rows.Count - 1, 1);
            this.Controls.Add(titleLabel, this.Rows.Count - 1, 2);

            Melmedex.UI.Toolkit.Label description = new Melmedex.UI.Toolkit.Label(Message.Format("Enter the URL address of the sign-in page for EKM or Cloud Portal, and then enter your account credentials. If you are unsure about what to enter or are unable to sign in, contact your system administrator."));
            description.Alignment = Alignment.TopLeft;
            this.Rows.Add(TableLayoutSizeType.Pixel, 70);
            // The description goes only in the text column, so it lines up with the title rather
            // than with the icon.
            this.Controls.Add(description, this.Rows.Count - 1, 2);

            // middle panel for input fields
            TableLayoutPanel middlePanel = CreateMiddlePanel();
            // The input table gets all the height left after the fixed rows above it.
            this.Rows.Add(TableLayoutSizeType.Percent, 100);
            this.Controls.Add(middlePanel, this.Rows.Count - 1, 2);
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Assigns the four text box fields and the checkbox field, so the properties only work
        /// once the constructor has called this method. Labels go in the 70-pixel column 0 and
        /// inputs in column 1. The rows are Name, URL, the example hint, Username, Password and the
        /// checkbox, followed by a spacer of LineHeight * 2 = 60 pixels.
        /// </summary>
        private TableLayoutPanel CreateMiddlePanel()
        {
            TableLayoutPanel panel = new TableLayoutPanel();
            panel.Columns.Add(TableLayoutSizeType.Pixel, 70);
            panel.Columns.Add(TableLayoutSizeType.Percent, 100);
            panel.Columns.Add(TableLayoutSizeType.Percent, 10);

            Melmedex.UI.Toolkit.Label label;
            label = new Melmedex.UI.Toolkit.Label(Message.Format("Name:"));
            label.Alignment = Alignment.Right;
            _nameBox = new TextBox();
            _nameBox.TextChanged += textBox_TextChanged;

            panel.Rows.Add(TableLayoutSizeType.Pixel, LineHeight);
            panel.Controls.Add(label, panel.Rows.Count - 1, 0);
            panel.Controls.Add(_nameBox, panel.Rows.Count - 1, 1);

            label = new Melmedex.UI.Toolkit.Label(Message.Format("URL:"));
            label.Alignment = Alignment.Right;
            _serverBox = new TextBox();
            _serverBox.TextChanged += textBox_TextChanged;

            panel.Rows.Add(TableLayoutSizeType.Pixel, LineHeight);
            panel.Controls.Add(label, panel.Rows.Count - 1, 0);
            panel.Controls.Add(_serverBox, panel.Rows.Count - 1, 1);

            // The hint row has nothing in column 0, which places the example directly under the
            // URL box.
            label = new Melmedex.UI.Toolkit.Label(Message.Format("e.g. http://server.domain.com:8080"));
            label.Alignment = Alignment.TopLeft;

            panel.Rows.Add(TableLayoutSizeType.Pixel, LineHeight);
            panel.Controls.Add(label, panel.Rows.Count - 1, 1);

            label = new Melmedex.UI.Toolkit.Label(Message.Format("Username:"));
            label.Alignment = Alignment.Right;
            _userBox = new TextBox();
            _userBox.TextChanged += textBox_TextChanged;

            panel.Rows.Add(TableLayoutSizeType.Pixel, LineHeight);
            panel.Controls.Add(label, panel.Rows.Count - 1, 0);
            panel.Controls.Add(_userBox, panel.Rows.Count - 1, 1);

            label = new Melmedex.UI.Toolkit.Label(Message.Format("Password:"));
            label.Alignment = Alignment.Right;
            _passBox = new TextBox();
            // Masks the typed characters on screen, while Pass still returns the real text.
            _passBox.PasswordMask = true;
            _passBox.TextChanged += textBox_TextChanged;

            panel.Rows.Add(TableLayoutSizeType.Pixel, LineHeight);
            panel.Controls.Add(label, panel.Rows.Count - 1, 0);
            panel.Controls.Add(_passBox, panel.Rows.Count - 1, 1);

            // No change handler is attached here, so ticking the box does not raise TextChanged.
            _saveCredentialCheckbox = new CheckBox(Message.Format("Save Credentials"));

            panel.Rows.Add(TableLayoutSizeType.Pixel, LineHeight);
            panel.Controls.Add(_saveCredentialCheckbox, panel.Rows.Count - 1, 1);
            panel.Rows.Add(TableLayoutSizeType.Pixel, LineHeight * 2);
            return panel;
        }

        private void textBox_TextChanged(object sender, TextBoxTextChangedEventArgs args)
        {
            // Skips raising the event when nothing has subscribed, and passes empty arguments
            // because the handler does not forward which box changed.
            if (TextChanged != null)
                TextChanged(this, System.EventArgs.Empty);
        }

        #endregion Private Methods
    }
}
