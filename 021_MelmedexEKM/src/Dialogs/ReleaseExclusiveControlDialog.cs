/*
 * Builds a modal dialog with a message, a checkbox to release exclusive control, and OK and Cancel
 * buttons, all tied to RepositoryModel.Instance.Setting.ReleaseControl. Each ShowDialog overload
 * first copies the setting into the checkbox and makes the OK button take focus on activation.
 * Toggling the checkbox writes the setting at once, so callers read the choice from the setting
 * rather than from the dialog. OK keeps the setting as last toggled, while Cancel clears it and
 * returns Cancel.
 */
using Melmedex.Core.Locale;
using Melmedex.EKM.Models;
using Melmedex.UI;
using Melmedex.UI.Toolkit;

namespace Melmedex.EKM.Dialogs
{
    /// <summary>
    /// Defines a dialog that displays release control option
    /// </summary>
    internal class ReleaseExclusiveControlDialog : Dialog
    {
        #region *** members ***

        #region ** consts **

        /// <summary>
        /// Pixel sizes; the constructor adds the fixed row heights to a running dialog height.
        /// </summary>
        private const int LINEHEIGHT = 30;
        private const int BUTTONWIDTH = 80;
        private const int MARGIN = 12;
        private const int INDENT = 4;

        #endregion // ** consts **

        #region ** controls **

        Melmedex.UI.Toolkit.CheckBox _checkBox;
        Melmedex.UI.Toolkit.Button _OkButton;

        #endregion // ** controls **

        #endregion // *** members ***

        #region *** methods ***

        #region ** constructor **

        /// <summary>
        /// Creates a new instance of the ReleaseExclusiveControlDialog class
        /// </summary>
        internal ReleaseExclusiveControlDialog()
        {
            Text = Melmedex.Core.Locale.Message.Format("Send Changes to Repository");

            TableLayoutPanel tableLayout = new TableLayoutPanel();
            SetControl(tableLayout);
            // Starts at 100 and adds each fixed row, 12 + 30 + 12 + 30 + 8, reaching 192; the
            // relative row with the message takes whatever the fixed rows leave.
            int height = 100;

            tableLayout.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);  // left margin
            tableLayout.Columns.Add(TableLayoutSizeType.Relative, 100);     // main content
            tableLayout.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);  // right margin
            tableLayout.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);     // top margin
            height += MARGIN;

            tableLayout.Rows.Add(TableLayoutSizeType.Relative, 100);
            // The message goes into the relative row just added, which is row 1, in the middle
            // column.
            tableLayout.Controls.Add(new Melmedex.UI.Toolkit.Label(Melmedex.Core.Locale.Message.Format("This project is currently under your exclusive control. If you release exclusive control, other users can modify it.")), tableLayout.Rows.Count - 1, 1);
            tableLayout.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            height += LINEHEIGHT;

            // The checkbox gets its own panel so it can be indented by INDENT pixels within the
            // 30-pixel row.
            TableLayoutPanel checkboxLayout = new TableLayoutPanel();
            tableLayout.Controls.Add(checkboxLayout, tableLayout.Rows.Count - 1, 1);
            checkboxLayout.Columns.Add(TableLayoutSizeType.Absolute, INDENT);
            checkboxLayout.Columns.Add(TableLayoutSizeType.Relative, 100);
            checkboxLayout.Rows.Add(TableLayoutSizeType.Relative, 100);
            _checkBox = new CheckBox(Melmedex.Core.Locale.Message.Format("Release exclusive control"));
            checkboxLayout.Controls.Add(_checkBox, checkboxLayout.Rows.Count - 1, 1);
            // Each check change goes to the setting immediately, not only on OK.
            _checkBox.CheckStateChanged += CheckStateChangedDelegate;

            tableLayout.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            height += MARGIN;
            tableLayout.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            height += LINEHEIGHT;

            // button layout ...
            TableLayoutPanel buttonLayout = new TableLayoutPanel();
            tableLayout.Controls.Add(buttonLayout, tableLayout.Rows.Count - 1, 1);
            // Equal relative columns on both sides centre the two fixed-width buttons, with a
            // MARGIN gap between them.
            buttonLayout.Rows.Add(TableLayoutSizeType.Relative, 100);

            // extra room for buttons ..
            buttonLayout.Columns.Add(TableLayoutSizeType.Relative, 50);
            buttonLayout.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);

            // the OK button ..
            Button okButton = new Melmedex.UI.Toolkit.Button(Melmedex.Core.Locale.Message.Format("OK"));
            buttonLayout.Controls.Add(okButton, 0, buttonLayout.Columns.Count - 1);
            // ButtonClickedDelegate casts Tag to bool to tell the buttons apart, so both buttons
            // need a bool Tag.
            okButton.Tag = true;
            okButton.Focus();
            okButton.Click += ButtonClickedDelegate;
            _OkButton = okButton;

            // the Cancel button ..
            buttonLayout.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);
            buttonLayout.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            Button cancelButton = new Melmedex.UI.Toolkit.Button(Melmedex.Core.Locale.Message.Format("Cancel"));
            buttonLayout.Controls.Add(cancelButton, 0, buttonLayout.Columns.Count - 1);
            cancelButton.Tag = false;
            cancelButton.Click += ButtonClickedDelegate;

            buttonLayout.Columns.Add(TableLayoutSizeType.Relative, 50); // extra space at the right of the buttons ..

            tableLayout.Rows.Add(TableLayoutSizeType.Absolute, 8);  // margin at bottom ..
            height += 8;

            // Width is fixed; the height is the 192 summed above.
            Width = 376;
            Height = height;

        }
        #endregion // ** constructor **

        #region ** GetUserInformation **
        /// <summary>
        /// IN - the info ...
        /// </summary>
        internal void RefillDialog()
        {
            // Copies the current setting into the checkbox so a reused instance shows the latest
            // value.
            if (null != _checkBox)
            {
                _checkBox.IsChecked = RepositoryModel.Instance.Setting.ReleaseControl;
            }
        }
        #endregion // ** GetUserInformation **

        #region ** ShowDialog **

        /// <summary>
        /// Show the dialog ...
        /// </summary>
        /// <returns>dialog result</returns>
        public DialogResult ShowDialog()
        {
            RefillDialog();     // refill dialog each time .. same instance will be used ..
            // Each call removes the focus handler before adding it, so it stays subscribed once
            // however often the dialog is shown.
            Activated -= SetDefaultFocusDelegate;
            Activated += SetDefaultFocusDelegate;
            // Owned by the main window when UIManager, its main window and that window all exist,
            // else shown unowned.
            if (null != UIManager.Instance)
            {
                if (null != UIManager.Instance.MainWindow)
                {
                    if (null!= UIManager.Instance.MainWindow.Window)
                    {
                        return base.ShowDialog(UIManager.Instance.MainWindow.Window);
                    }
                }
            }
            return base.ShowDialog();
        }

        /// <summary>
        /// Show the dialog based on the given parent ..
        /// </summary>
        /// <param name="parent">the parent ..</param>
        /// <returns>dialog result</returns>
        public DialogResult ShowDialog(Melmedex.UI.Toolkit.Window parent)
        {
            // A null parent falls back to the main-window logic of the parameterless overload.
            if (null == parent)
            {
                return ShowDialog();
            }
            RefillDialog();     // refill dialog each time .. same instance will be used ..
            Activated -= SetDefaultFocusDelegate;
            Activated += SetDefaultFocusDelegate;
            return base.ShowDialog(parent);
        }

        /// <summary>
        /// Show the dialog based on the given parent ..
        /// </summary>
        /// <param name="dialog">the parent ..</param>
        /// <returns>dialog result</returns>
        public DialogResult ShowDialog(Melmedex.UI.Toolkit.Dialog dialog)
        {
            // A null owner dialog also falls back to the parameterless overload.
            if (null == dialog)
            {
                return ShowDialog();
            }
            RefillDialog();     // refill dialog each time .. same instance will be used ..
            Activated -= SetDefaultFocusDelegate;
            Activated += SetDefaultFocusDelegate;
            return base.ShowDialog(dialog);
        }

        #endregion // ** ShowDialog **

        #region *** event handlers  ***
        /// <summary>
        /// Senders that are not checkboxes are ignored.
        /// </summary>
        private void CheckStateChangedDelegate(object sender, EventArgs args)
        {
            Melmedex.UI.Toolkit.CheckBox checkbox = sender as Melmedex.UI.Toolkit.CheckBox;
            if (null != checkbox)
            {
                RepositoryModel.Instance.Setting.ReleaseControl = checkbox.IsChecked;
            }
        }

        private void SetDefaultFocusDelegate(object sender, EventArgs args)
        {
            if (null != _OkButton)
            {
                _OkButton.Focus();
            }
        }

        /// <summary>
        /// The result defaults to OK, and only the button tagged false turns it into Cancel and
        /// clears ReleaseControl whatever it was before. A sender that is not a Button leaves the
        /// result at OK.
        /// </summary>
        private void ButtonClickedDelegate(object sender, EventArgs args)
        {
            DialogResult = DialogResult.OK;
            Melmedex.UI.Toolkit.Button button = sender as Melmedex.UI.Toolkit.Button;
            if (null != button)
            {
                bool okButton = (bool)button.Tag;
                if (!okButton)
                {
                    // disable 'release control'
                    RepositoryModel.Instance.Setting.ReleaseControl = false;
                    DialogResult = DialogResult.Cancel;
                }
            }
            Close();
        }
        #endregion // *** event handlers  ***
        #endregion // *** methods ***

    }
}
