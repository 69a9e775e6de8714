/*
 * Lays out a sign-in panel: a globe icon header, a read-only connection name, username and
 * password boxes, a red warning line and a save-credentials checkbox. It adds up its own Height as
 * each row is created. Setter and getter methods fill and read the controls, and each one skips
 * its work when its target control is null. ResetPanel clears the name and both text boxes, and
 * SyncData reports success without copying anything. The panel opens no connection itself; entered
 * values stay in the internal controls.
 */
using System;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Utilities;
using Melmedex.EKM.Gui;
using Melmedex.Core.Locale;
using Melmedex.Core;

namespace Melmedex.EKM.Dialogs
{
    internal class LoginPanel : BasePanel
    {
        #region Fields
        internal TextBox _userIdBox;
        internal TextBox _passwordBox;
        internal CheckBox _saveCredentialCheckbox;
        private Label _connectionNameLab;
        private Label _warningLab;
        #endregion

        public LoginPanel()
        {
            // The label column width is a sample string's measured width in the panel font plus 25
            // percent, so it follows the font size rather than a fixed pixel value.
            SizeF size = Graphics.MeasureStringWithNonspecificGraphics("Connection Namem", this.Font);
            int labelWidth = (int)(size.Width * 1.25);
            int lineHeight = 28;

            
            Columns.Add(TableLayoutSizeType.Percent, 100);
            // Height is rebuilt from zero and grows with each fixed row added below. The percent
            // row holding the login grid adds only through its inner rows.
            this.Height = 0;

            // The first row, ICONWIDTH tall, holds a nested panel with the icon in an ICONWIDTH
            // column and the title in the stretch column.
            Rows.Add(TableLayoutSizeType.Absolute, ICONWIDTH);
            this.Height += ICONWIDTH;

            //0
            TableLayoutPanel p;
            Label label;
            p = new TableLayoutPanel();
            Controls.Add(p, Rows.Count - 1, Columns.Count - 1);
            p.Rows.Add(TableLayoutSizeType.Percent, 100);
            p.Columns.Add(TableLayoutSizeType.Absolute, ICONWIDTH);
            label = new Label();
            label.Image = Addin.Images["EKMGlobe"];
            label.Alignment = Alignment.TopCenter;
            p.Controls.Add(label, p.Rows.Count - 1, p.Columns.Count - 1);
            p.Columns.Add(TableLayoutSizeType.Percent, 100);
            label = new Label(Message.Format("EKM Portal connection sign in:"));
            label.Alignment = Alignment.MiddleLeft;
            p.Controls.Add(label, p.Rows.Count - 1, p.Columns.Count - 1);

            Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            this.Height += MARGIN;
            //2
            Rows.Add(TableLayoutSizeType.Percent, 100);
            // Login grid columns are a margin, the measured label column and a stretch column.
            // Labels go in column 1 and values in the last column.
            TableLayoutPanel loginPanel = new TableLayoutPanel();
            Controls.Add(loginPanel, Rows.Count - 1, Columns.Count - 1);
            loginPanel.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);
            loginPanel.Columns.Add(TableLayoutSizeType.Absolute, labelWidth);
            loginPanel.Columns.Add(TableLayoutSizeType.Percent, 100);
            // Each row is added before its controls are placed, so Rows.Count - 1 targets the new
            // row. The rows are connection name, user name and password at 28 pixels each, then a
            // 24-pixel warning row.
            loginPanel.Rows.Add(TableLayoutSizeType.Absolute, lineHeight);
            this.Height += lineHeight;
            label = new Label(Message.Format("Connection Name:"));
            label.Alignment = Alignment.MiddleRight;
            loginPanel.Controls.Add(label, loginPanel.Rows.Count - 1, 1);
            _connectionNameLab = new Label();
            _connectionNameLab.Alignment = Alignment.MiddleLeft;
            loginPanel.Controls.Add(_connectionNameLab, loginPanel.Rows.Count - 1, loginPanel.Columns.Count - 1);
            loginPanel.Rows.Add(TableLayoutSizeType.Absolute, lineHeight);
            this.Height += lineHeight;

            label = new Label(Message.Format("User Name:"));
            label.Alignment = Alignment.MiddleRight;
            loginPanel.Controls.Add(label, loginPanel.Rows.Count - 1, 1);
            _userIdBox = new TextBox();
            loginPanel.Controls.Add(_userIdBox, loginPanel.Rows.Count - 1, loginPanel.Columns.Count - 1);
            loginPanel.Rows.Add(TableLayoutSizeType.Absolute, lineHeight);
            this.Height += lineHeight;

            label = new Label(Message.Format("Password:"));
            label.Alignment = Alignment.MiddleRight;
            loginPanel.Controls.Add(label, loginPanel.Rows.Count - 1, 1);
            _passwordBox = new TextBox();
            _passwordBox.PasswordMask = true;
            loginPanel.Controls.Add(_passwordBox, loginPanel.Rows.Count - 1, loginPanel.Columns.Count - 1);
            loginPanel.Rows.Add(TableLayoutSizeType.Absolute, lineHeight - 4);
            this.Height += lineHeight-4;

            _warningLab = new Label();
            _warningLab.Alignment = Alignment.MiddleLeft;
            _warningLab.ForeColor = Palette.Red;
            loginPanel.Controls.Add(_warningLab, loginPanel.Rows.Count - 1, loginPanel.Columns.Count - 1);
            // The last outer row holds a small panel that indents the checkbox by MARGIN + 4.
            Rows.Add(TableLayoutSizeType.Absolute, lineHeight - 4);
            // Final Height is ICONWIDTH + MARGIN + 136: three 28-pixel rows, one 24-pixel row and
            // this 28.
            this.Height += lineHeight;

            TableLayoutPanel panel = new TableLayoutPanel();
            Controls.Add(panel, Rows.Count - 1, Columns.Count - 1);
            panel.Rows.Add(TableLayoutSizeType.Percent, 100);
            panel.Columns.Add(TableLayoutSizeType.Absolute, MARGIN + 4);
            panel.Columns.Add(TableLayoutSizeType.Percent, 100);

            _saveCredentialCheckbox = new CheckBox(Message.Format("Save Credentials"));
            panel.Controls.Add(_saveCredentialCheckbox, panel.Rows.Count - 1, 1);
        }

        /// <summary>
        /// Shows the name in the read-only label; GetConnectionName reads the same label back.
        /// </summary>
        internal void SetConnectionName(string connectionName)
        {
            if (_connectionNameLab != null)
            {
                _connectionNameLab.Text = connectionName;
            }
        }

        internal void SetUserName(string userName)
        {
            if (_userIdBox != null)
            {
                _userIdBox.Text = userName;
            }
        }

        /// <summary>
        /// Clears only the password and keeps the connection name and user name for a retry.
        /// </summary>
        internal void ResetPassword()
        {
            if (_passwordBox != null)
            {
                _passwordBox.Text = String.Empty;
            }
        }

        internal void SetWaringMessage(string message)
        {
            if (_warningLab != null)
            {
                _warningLab.Text = message;
            }
        }

        /// <summary>
        /// Returns the label text, or an empty string when the label is null.
        /// </summary>
        internal string GetConnectionName()
        {
            if (_connectionNameLab != null)
            {
                return _connectionNameLab.Text;
            }

            return String.Empty;
        }

        /// <summary>
        /// Method will focus either on the username or password test boxes of the login window. Method 
        /// checks to see if string values are empty. If they are empty, that text box will gain focus 
        /// </summary>
        internal void FocusOnEmptyBox()
        {
            // A username that is null or "" counts as empty; otherwise focus goes to the password
            // box even if it already holds text.
            if (_userIdBox != null && String.IsNullOrEmpty(_userIdBox.Text))
            {
                _userIdBox.Focus();
            }
            else
            {
                if (_passwordBox != null)
                {
                    _passwordBox.Focus();
                }
            }
        }

        /// <summary>
        /// Clears the three text values but leaves the warning text and the checkbox state
        /// unchanged.
        /// </summary>
        internal override void ResetPanel()
        {
            if (_connectionNameLab != null)
            {
                _connectionNameLab.Text = String.Empty;
            }

            if (_userIdBox != null)
            {
                _userIdBox.Text = String.Empty;
            }

            if (_passwordBox != null)
            {
                _passwordBox.Text = String.Empty;
            }

        }

        /// <summary>
        /// Always reports success; nothing is copied on sync.
        /// </summary>
        internal override bool SyncData()
        {
            return true;
        }
    }
}
