/*
 * Two modal dialogs that read and write check-in and check-out choices on the shared
 * RepositoryModel.Instance. CheckinOptionDialog preselects a radio button from
 * Setting.CheckInOption and writes each new choice back to that setting as it is checked. It
 * resets the setting to None whenever the dialog closes without Ok, and OK stores the comment text
 * in Setting.Comments. CheckOutDialog lays itself out according to a source kind, seeds its check
 * box from the model, and on Yes/OK writes the box back along with any comment. Both dialogs sum
 * their absolute row heights into the window height, and their parameterless ShowDialog uses the
 * main window as parent when one exists.
 */
using Melmedex.Core.Locale;
using Melmedex.EKM.Models;
using Melmedex.EKM.Settings;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using System;
using System.Collections.Generic;
using DialogResult = Melmedex.UI.Toolkit.DialogResult;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;

namespace Melmedex.EKM.Dialogs
{
    /// <summary>
    /// Three-choice check-in prompt. Each radio button's Tag holds its CheckinDialogType, and
    /// RefillDialog indexes _radioButtons by the integer setting value, so the list order None,
    /// CheckinOnly, CheckinAndCheckout must match those enum values.
    /// </summary>
    internal class CheckinOptionDialog : Melmedex.UI.Toolkit.Dialog
    {
        private const int LINEHEIGHT = 30;
        private const int BUTTONWIDTH = 80;
        private const int MARGIN = 12;
        private const int INDENT = 4;
        /// <summary>
        /// Three columns: a 12-pixel margin, a stretching centre and another margin; every control
        /// goes in column 1.
        /// </summary>
        private TableLayoutPanel _basePanel;
        private Button _OkButton = null;

        private Label _commentLab;
        private RichTextBox _commentBox;
        /// <summary>
        /// Cell of the comment label and box, remembered so ToggledDelegate can put them back in
        /// the same place after removing them.
        /// </summary>
        private int _commentLabRow = 0;
        private int _commentLabCol = 0;
        private int _commentRow = 0;
        private int _commentCol = 0;

        private List<RadioButton> _radioButtons = new List<RadioButton>(3);

        internal CheckinOptionDialog()
        {
            Text = Message.Format("Send Changes to Repository");

            _basePanel = new TableLayoutPanel();
            SetControl(_basePanel);

            // Each absolute row also adds its height to ht, but the relative comment row adds
            // nothing, so it gets whatever this base of 120 leaves; in total
            // 120+12+72+90+12+22+12+30+8 = 378.
            int ht = 120;
            _basePanel.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);
            _basePanel.Columns.Add(TableLayoutSizeType.Relative, 100);
            _basePanel.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);

            _basePanel.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            ht += MARGIN;

            _basePanel.Rows.Add(TableLayoutSizeType.Absolute, 72);
            ht += 72;
            // Controls.Add takes the row before the column here, and Rows.Count - 1 targets the
            // row just added.
            _basePanel.Controls.Add(new Label(Message.Format("This project is currently under version control and checked out to you. A new version will be created when you check in the project.\n\nHow do you wish to send your changes?")), _basePanel.Rows.Count - 1, 1);

            _basePanel.Rows.Add(TableLayoutSizeType.Absolute, 90);
            ht += 90;
            // Inner panel with three 30-pixel rows, filling the 90-pixel row above, after a
            // 4-pixel indent column.
            TableLayoutPanel radioPanel = new TableLayoutPanel();
            _basePanel.Controls.Add(radioPanel, _basePanel.Rows.Count - 1, 1);
            radioPanel.Columns.Add(TableLayoutSizeType.Absolute, INDENT);
            radioPanel.Columns.Add(TableLayoutSizeType.Relative, 100);
            radioPanel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            RadioButton r1 = new RadioButton(Message.Format("Do not check in"));
            radioPanel.Controls.Add(r1, radioPanel.Rows.Count - 1, 1);
            r1.Tag = CheckinDialogType.None;
            r1.Toggled += ToggledDelegate;
            _radioButtons.Add(r1);
            radioPanel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            RadioButton r2 = new RadioButton(Message.Format("Check in only"));
            radioPanel.Controls.Add(r2, radioPanel.Rows.Count - 1, 1);
            r2.Tag = CheckinDialogType.CheckinOnly;
            r2.Toggled += ToggledDelegate;
            _radioButtons.Add(r2);
            radioPanel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            RadioButton r3 = new RadioButton(Message.Format("Check in and check out the project to me again"));
            radioPanel.Controls.Add(r3, radioPanel.Rows.Count - 1, 1);
            r3.Tag = CheckinDialogType.CheckinAndCheckout;
            r3.Toggled += ToggledDelegate;
            _radioButtons.Add(r3);

            _basePanel.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            ht += MARGIN;
            _basePanel.Rows.Add(TableLayoutSizeType.Absolute, 22);
            ht += 22;
            _commentLab = new Label(Message.Format("Comments:"));
            _basePanel.Controls.Add(_commentLab, _basePanel.Rows.Count - 1, 1);
            _commentLabRow = _basePanel.Rows.Count - 1;
            _commentLabCol = 1;

            // The only relative row in the base panel, so the comment box stretches to fill the
            // height left over.
            _basePanel.Rows.Add(TableLayoutSizeType.Relative, 100);
            _commentBox = new RichTextBox();
            _basePanel.Controls.Add(_commentBox, _basePanel.Rows.Count - 1, 1);
            _commentRow = _basePanel.Rows.Count - 1;
            _commentCol = 1;

            _basePanel.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            ht += MARGIN;
            _basePanel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            ht += LINEHEIGHT;
            TableLayoutPanel buttonPanel = new TableLayoutPanel();
            _basePanel.Controls.Add(buttonPanel, _basePanel.Rows.Count - 1, 1);
            buttonPanel.Rows.Add(TableLayoutSizeType.Relative, 100);

            // Columns are a 50% spacer, OK, a 12-pixel gap, Cancel and another 50% spacer, which
            // centres the two buttons.
            buttonPanel.Columns.Add(TableLayoutSizeType.Relative, 50);
            buttonPanel.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            Button b = new Button(Message.Format("OK"));
            buttonPanel.Controls.Add(b, 0, buttonPanel.Columns.Count - 1);
            // the tag for a button should return back if the button is the ok button or the cancel button
            b.Tag = true;
            b.Focus();
            b.Click += ButtonClickedDelegate;
            _OkButton = b;

            buttonPanel.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);
            buttonPanel.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            b = new Button(Message.Format("Cancel"));
            buttonPanel.Controls.Add(b, 0, buttonPanel.Columns.Count - 1);
            // False marks Cancel; ButtonClickedDelegate resets the option and reports Cancel for
            // it.
            b.Tag = false;
            b.Click += ButtonClickedDelegate;

            buttonPanel.Columns.Add(TableLayoutSizeType.Relative, 50);
            _basePanel.Rows.Add(TableLayoutSizeType.Absolute, 8);
            ht += 8;

            Width = 486;   // 480 + 6
            Height = ht;
        }

        /// <summary>
        /// Any setting above CheckinAndCheckout is treated as None; for example, a stored 5 selects
        /// the first radio button.
        /// </summary>
        internal void RefillDialog()
        {
            // for settings that are out of range, use None
            int chkOption = RepositoryModel.Instance.Setting.CheckInOption;
            if (chkOption > (int) CheckinDialogType.CheckinAndCheckout)
            {
                chkOption = (int)CheckinDialogType.None;
            }
            // The setting value is used directly as the list index.
            RadioButton r = _radioButtons[chkOption];
            if (r != null)
            {
                r.IsChecked = true;
            }
        }

        /// <summary>
        /// The dialog is refilled from the setting before it shows, and OK gets focus on
        /// activation. The result goes through ResetOptionUnlessOk so the option ends as None
        /// unless OK closed the dialog.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            RefillDialog();
            Activated += SetDefaultFocusDelegate;
            if (UIManager.Instance != null && UIManager.Instance.MainWindow != null && UIManager.Instance.MainWindow.Window != null)
            {
                return ResetOptionUnlessOk(base.ShowDialog(UIManager.Instance.MainWindow.Window));
            }

            return ResetOptionUnlessOk(base.ShowDialog());
        }

        /// <summary>
        /// A null parent is passed to the parameterless overload, which does its own refill and
        /// hookup, so these happen once per show.
        /// </summary>
        public new DialogResult ShowDialog(Melmedex.UI.Toolkit.Window parent)
        {
            if (parent == null)
            {
                return this.ShowDialog();
            }

            RefillDialog();
            Activated += SetDefaultFocusDelegate;
            return ResetOptionUnlessOk(base.ShowDialog(parent));
        }

        public new DialogResult ShowDialog(Melmedex.UI.Toolkit.Dialog dialog)
        {
            if (dialog == null)
            {
                return this.ShowDialog();
            }

            RefillDialog();
            Activated += SetDefaultFocusDelegate;
            return ResetOptionUnlessOk(base.ShowDialog(dialog));
        }

        /// <summary>
        /// Checking one radio button also unchecks another; that event is ignored here, so only the
        /// newly checked button acts.
        /// </summary>
        private void ToggledDelegate(object sender, EventArgs args)
        {
            RadioButton b = sender as RadioButton;
            if (b == null || !b.IsChecked)
            {
                return;
            }

            CheckinDialogType op = (CheckinDialogType)b.Tag;
            // The choice is written to the shared setting as soon as a button is checked, before
            // OK or Cancel; Cancel or any other close without OK resets it to None afterwards.
            RepositoryModel.Instance.Setting.CheckInOption = (int)op;

            if (_basePanel == null)
            {
                return;
            }

            // Choosing None hides the comment label and box; any other choice adds them back at
            // their remembered cells.
            if (op == CheckinDialogType.None)
            {
                _basePanel.Controls.Remove(_commentLab);
                _basePanel.Controls.Remove(_commentBox);
            }
            else
            {
                _basePanel.Controls.Add(_commentLab, _commentLabRow, _commentLabCol);
                _basePanel.Controls.Add(_commentBox, _commentRow, _commentCol);
            }
        }

        /// <summary>
        /// Covers every close that is not Ok, including closing the window without either button.
        /// </summary>
        private DialogResult ResetOptionUnlessOk(DialogResult result)
        {
            if (result != DialogResult.Ok)
            {
                RepositoryModel.Instance.Setting.CheckInOption = (int)CheckinDialogType.None;
            }
            return result;
        }

        private void SetDefaultFocusDelegate(object sender, EventArgs args)
        {
            if (_OkButton != null)
            {
                _OkButton.Focus();
            }
        }

        /// <summary>
        /// The result starts as Ok. A false Tag (Cancel) resets the option and reports Cancel.
        /// Setting.Comments is written in every case: the box text on OK, and an empty string on
        /// Cancel or when the sender is not a Button.
        /// </summary>
        private void ButtonClickedDelegate(object sender, EventArgs args)
        {
            DialogResult = DialogResult.Ok;
            string comment = string.Empty;
            Button b = sender as Button;
            if (b != null)
            {
                bool status = (bool)b.Tag;
                if (!status)
                {
                    RepositoryModel.Instance.Setting.CheckInOption = (int)CheckinDialogType.None;
                    DialogResult = DialogResult.Cancel;
                }
                else if (_commentBox != null)
                {
                    comment = _commentBox.Text;
                }
            }
            RepositoryModel.Instance.Setting.Comments = comment;
            this.Close();
        }
    }

    /// <summary>
    /// Check-out prompt whose layout, button captions and storage depend on the source kind it is
    /// constructed with. Source 1 binds the check box to Setting.CheckedOut, and other sources bind
    /// it to CheckOutValue. Source 4 adds a comment box.
    /// </summary>
    internal class CheckOutDialog : Melmedex.UI.Toolkit.Dialog
    {
        private const int MARGIN = 8;
        private const int LINEHEIGHT = 24;
        private const int BUTTONWIDTH = 80;
        /// <summary>
        /// These are compared with (int)source, so they must equal the matching CheckOutDialogType
        /// values.
        /// </summary>
        private const int SOURCE_SETTING = 1;
        private const int SOURCE_CHECKOUT_VALUE = 2;
        private const int SOURCE_CHECKIN_CHECKOUT = 3;
        private const int SOURCE_CHECKIN_CHECKOUT_COMMENTS = 4;
        private int _source;

        /// <summary>
        /// Set at the end of each constructor, so it refers to the most recently built dialog;
        /// ClickCheckBox, ClickOk and InputComment can drive that dialog from code.
        /// </summary>
        public static CheckOutDialog Instance { get; private set; }

        private CheckBox _check;
        private RichTextBox _commentBox;
        private Button _okButton;
        private Button _noButton;

        public CheckOutDialog(CheckOutDialogType source, string title, string message, string notes)
        {
            _source = (int)source;

            if (string.IsNullOrEmpty(title))
            {
                Text = Message.Format("Check Out");
            }
            else
            {
                Text = title;
            }

            TableLayoutPanel mainPanel = new TableLayoutPanel();
            SetControl(mainPanel);

            mainPanel.Columns.Add(TableLayoutSizeType.Absolute, 2 * MARGIN);
            mainPanel.Columns.Add(TableLayoutSizeType.Relative, 100);

            // Worked height for source 2 with no notes: 48+16+48+24+8+24+8 = 176. Source 1 adds 16
            // more, giving 192.
            int ht = 2 * LINEHEIGHT;
            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 2 * MARGIN);
            ht += 2 * MARGIN;
            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 2 * LINEHEIGHT);
            mainPanel.Controls.Add(new Label(message), mainPanel.Rows.Count - 1, 1);
            ht += 2 * LINEHEIGHT;

            // The check-box row's height is counted before the row is added; the order does not
            // change the total.
            ht += LINEHEIGHT;
            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            TableLayoutPanel checkPanel = new TableLayoutPanel();
            mainPanel.Controls.Add(checkPanel, mainPanel.Rows.Count - 1, 1);
            checkPanel.Rows.Add(TableLayoutSizeType.Relative, 100);

            checkPanel.Columns.Add(TableLayoutSizeType.Absolute, MARGIN/2);
            checkPanel.Columns.Add(TableLayoutSizeType.Relative, 100);
            _check = new CheckBox(Message.Format("Check out"));
            checkPanel.Controls.Add(_check, 0, checkPanel.Columns.Count - 1);

            // The notes row exists only when notes is non-empty; it adds 8+48 to the height.
            if (!string.IsNullOrEmpty(notes))
            {
                mainPanel.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
                ht += MARGIN;
                mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 2 * LINEHEIGHT);
                ht += (2 * LINEHEIGHT);
                mainPanel.Controls.Add(new Label(notes), mainPanel.Rows.Count - 1, 1);
            }

            // Only source 4 creates _commentBox; for every other source it stays null, and
            // InputComment depends on it.
            if (_source == SOURCE_CHECKIN_CHECKOUT_COMMENTS)
            {
                mainPanel.Rows.Add(TableLayoutSizeType.Absolute, MARGIN / 2);
                ht += MARGIN;
                mainPanel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
                mainPanel.Controls.Add(new Label(Message.Format("Comments:")), mainPanel.Rows.Count - 1, 1);
                ht += LINEHEIGHT;

                mainPanel.Rows.Add(TableLayoutSizeType.Relative, 100);

                TableLayoutPanel commentPanel = new TableLayoutPanel();
                mainPanel.Controls.Add(commentPanel, mainPanel.Rows.Count - 1, 1);
                // The stretching comment row has no fixed size, so 72 pixels (three line heights)
                // are budgeted for it.
                ht += (LINEHEIGHT * 3);
                commentPanel.Columns.Add(TableLayoutSizeType.Absolute, MARGIN / 2);
                commentPanel.Columns.Add(TableLayoutSizeType.Relative, 100);
                commentPanel.Columns.Add(TableLayoutSizeType.Absolute, MARGIN * 2);

                commentPanel.Rows.Add(TableLayoutSizeType.Relative, 100);
                _commentBox = new RichTextBox();
                commentPanel.Controls.Add(_commentBox, commentPanel.Rows.Count - 1, 1);
            }
            else
            {
                // Without a comment box, an empty stretching row takes up the spare height.
                mainPanel.Rows.Add(TableLayoutSizeType.Relative, 100);
            }
            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            ht += MARGIN;
            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            ht += LINEHEIGHT;
            TableLayoutPanel buttonPanel = new TableLayoutPanel();
            mainPanel.Controls.Add(buttonPanel, mainPanel.Rows.Count - 1, 1);
            buttonPanel.Rows.Add(TableLayoutSizeType.Relative, 100);

            buttonPanel.Columns.Add(TableLayoutSizeType.Relative, 50);
            buttonPanel.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            // Sources 3 and 4 show Yes/No captions and the others OK/Cancel; the click handlers
            // are the same either way.
            if (_source == SOURCE_CHECKIN_CHECKOUT || _source == SOURCE_CHECKIN_CHECKOUT_COMMENTS)
            {
                _okButton = new Button(Message.Format("Yes"));
            }
            else
            {
                _okButton = new Button(Message.Format("OK"));
            }
            _okButton.Click += OkButtonClickedDelegate;
            buttonPanel.Controls.Add(_okButton, 0, buttonPanel.Columns.Count - 1);

            buttonPanel.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);
            if (_source == SOURCE_CHECKIN_CHECKOUT || _source == SOURCE_CHECKIN_CHECKOUT_COMMENTS)
            {
                _noButton = new Button(Message.Format("No"));
            }
            else
            {
                _noButton = new Button(Message.Format("Cancel"));
            }
            _noButton.Click += NoButtonClickedDelegate;
            buttonPanel.Controls.Add(_noButton, 0, buttonPanel.Columns.Count - 1);
            buttonPanel.Columns.Add(TableLayoutSizeType.Relative, 50);

            mainPanel.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            ht += MARGIN;

            // The check box is seeded from the value this source later writes back; sources 3, 4
            // and any others start unchecked. Source 1 also gets 16 extra pixels of height.
            if (_source == SOURCE_SETTING)
            {
                _check.IsChecked = RepositoryModel.Instance.Setting.CheckedOut;
                ht += (MARGIN * 2);
            }
            else if (_source == SOURCE_CHECKOUT_VALUE)
            {
                _check.IsChecked = RepositoryModel.Instance.CheckOutValue;
            }
            else
            {
                _check.IsChecked = false;
            }

            Height = ht;
            Width = 448;

            Instance = this;
        }

        /// <summary>
        /// Unlike the check-in dialog, nothing is refilled at show time; all state comes from the
        /// constructor.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            if (UIManager.Instance != null && UIManager.Instance.MainWindow != null && UIManager.Instance.MainWindow.Window != null)
            {
                return base.ShowDialog(UIManager.Instance.MainWindow.Window);
            }

            return base.ShowDialog();
        }

        public new DialogResult ShowDialog(Melmedex.UI.Toolkit.Window parent)
        {
            if (parent == null)
            {
                return this.ShowDialog();
            }

            return base.ShowDialog(parent);
        }

        public new DialogResult ShowDialog(Melmedex.UI.Toolkit.Dialog hostDialog)
        {
            if (hostDialog == null)
            {
                return this.ShowDialog();
            }

            return base.ShowDialog(hostDialog);
        }

        /// <summary>
        /// Sets the box directly; nothing is stored until OK runs.
        /// </summary>
        public void ClickCheckBox(bool check)
        {
            _check.IsChecked = check;
        }

        /// <summary>
        /// Runs OkButtonClickedDelegate as if the user had clicked, which stores the values and
        /// closes the dialog.
        /// </summary>
        public void ClickOk()
        {
            _okButton.PerformClick();
        }

        public void InputComment(string text)
        {
            _commentBox.Text = text;
        }

        /// <summary>
        /// Source 1 writes Setting.CheckedOut, and every other source writes CheckOutValue.
        /// CheckinComments is written only when the comment box exists (source 4).
        /// </summary>
        private void OkButtonClickedDelegate(object sender, EventArgs args)
        {
            bool doCheck = false;
            if (_check != null)
            {
                doCheck = _check.IsChecked;
            }

            if (_source == SOURCE_SETTING)
            {
                RepositoryModel.Instance.Setting.CheckedOut = doCheck;
            }
            else if (_source == SOURCE_CHECKOUT_VALUE)
            {
                RepositoryModel.Instance.CheckOutValue = doCheck;
            }
            else
            {
                RepositoryModel.Instance.CheckOutValue = doCheck;
            }

            if (_commentBox != null)
            {
                RepositoryModel.Instance.CheckinComments = _commentBox.Text;
            }

            DialogResult = DialogResult.Ok;
            this.Close();
        }

        /// <summary>
        /// CheckOutValue is cleared for every source, including source 1, whose Setting.CheckedOut
        /// is left as it was. The result is No even when the button is captioned Cancel, so callers
        /// must test for No.
        /// </summary>
        private void NoButtonClickedDelegate(object sender, EventArgs args)
        {
            RepositoryModel.Instance.CheckOutValue = false;
            if (_check != null)
            {
                _check.CheckState = CheckState.Unchecked;
                _check.IsChecked = false;
            }

            DialogResult = DialogResult.No;
            this.Close();
        }
    }
}
