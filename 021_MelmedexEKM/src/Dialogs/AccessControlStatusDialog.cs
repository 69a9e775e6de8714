/*
 * Builds a modal dialog showing a status line, an optional current-version line and, when a
 * history list is passed, a read-only four-column grid of version entries above a Close button.
 * The constructor adds rows to a three-column table and adds each row's size to a running height,
 * then caps that height before sizing the window. The ShowDialog overloads use the main window as
 * owner when no parent is given. Clicking Close or pressing any key sets OK and closes.
 */
using Melmedex.UI.Toolkit;
using Melmedex.UI.Dialogs;
using com.melmedex.ingress.client.api;
using System.Collections.Generic;
using UIManager = Melmedex.UI.UIManager;

namespace Melmedex.EKM.Dialogs
{
    internal class AccessControlStatusDialog : Dialog
    {
        private const int MARGIN = 6;
        private const int LINEHEIGHT = 32;
        private const int ROWHEIGHT = 30;
        private const int BUTTONWIDTH = 80;
        private Button _okButton;
        internal AccessControlStatusDialog(string status, string currentVersion, List<VersionHistoryItem> history)
        {
            // initialize
            Text = Core.Locale.Message.Format("Access Control Status");
            // Used both as the window width and as the base for the height cap: 300 without
            // history, 680 with it.
            int iheight = 300;
            // Running height estimate that starts at 48 and grows by each row's size as rows are
            // added.
            int usedheight = 48;
            TableLayoutPanel tablelayoutpanel1 = new TableLayoutPanel();
            SetControl(tablelayoutpanel1);
            tablelayoutpanel1.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);
            tablelayoutpanel1.Columns.Add(TableLayoutSizeType.Weighted, 100);
            tablelayoutpanel1.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);
            // Index of the weighted middle column; every control goes there, between the two
            // margin columns.
            int collayout = 1;
            // Empty margin
            tablelayoutpanel1.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            usedheight += MARGIN;
            // Initial status
            tablelayoutpanel1.Rows.Add(TableLayoutSizeType.Absolute, ROWHEIGHT);
            usedheight += ROWHEIGHT;
            Label label1 = new Label(status); 
            // Controls.Add takes the row first, and Rows.Count - 1 points at the row just added,
            // so each row must be added before its control.
            tablelayoutpanel1.Controls.Add(label1, tablelayoutpanel1.Rows.Count - 1, collayout);
            // A null or empty version adds no row and no height.
            if (string.IsNullOrEmpty(currentVersion) == false)
            {
                tablelayoutpanel1.Rows.Add(TableLayoutSizeType.Absolute, ROWHEIGHT);
                usedheight += ROWHEIGHT;
                Label labelstatus = new Label(currentVersion);
                tablelayoutpanel1.Controls.Add(labelstatus, tablelayoutpanel1.Rows.Count - 1, collayout);
            }
            // A null list skips the grid and keeps the 300 base, while an empty list still shows
            // the grid with only its heading row.
            if (history != null)
            {
                usedheight -= 16;
                // version tree -> height increased
                iheight = 680;
                // Empty Margin
                tablelayoutpanel1.Rows.Add(TableLayoutSizeType.Absolute, 2 * MARGIN);
                usedheight += 2 * MARGIN;
                // GridControl
                tablelayoutpanel1.Rows.Add(TableLayoutSizeType.Weighted, 100);
                GridControl _versionTreeGrid = new GridControl();
                tablelayoutpanel1.Controls.Add(_versionTreeGrid, tablelayoutpanel1.Rows.Count - 1, collayout);
                _versionTreeGrid.Columns.Add();
                _versionTreeGrid.Columns.Add();
                _versionTreeGrid.Columns.Add();
                _versionTreeGrid.Columns.Add();
                // The first grid row holds the localized headings, not data, and is counted as one
                // ROWHEIGHT.
                _versionTreeGrid.Rows.Add();
                usedheight += ROWHEIGHT;
                // Colomn headings
                int rowindex = _versionTreeGrid.Rows.Count - 1;
                int colindex = 0;
                // Version
                _versionTreeGrid.Rows[rowindex].Cells[colindex].Text = Core.Locale.Message.Format("Version");
                // colindex advances only after both Text and ReadOnly are set, so the four cells
                // line up with the four columns added above.
                _versionTreeGrid.Rows[rowindex].Cells[colindex++].ReadOnly = true;
                // User
                _versionTreeGrid.Rows[rowindex].Cells[colindex].Text = Core.Locale.Message.Format("Checkin User");
                _versionTreeGrid.Rows[rowindex].Cells[colindex++].ReadOnly = true;
                // Date
                _versionTreeGrid.Rows[rowindex].Cells[colindex].Text = Core.Locale.Message.Format("Checkin Date");
                _versionTreeGrid.Rows[rowindex].Cells[colindex++].ReadOnly = true;
                // Comment
                _versionTreeGrid.Rows[rowindex].Cells[colindex].Text = Core.Locale.Message.Format("Comment");
                _versionTreeGrid.Rows[rowindex].Cells[colindex++].ReadOnly = true;

                // Items
                foreach (VersionHistoryItem item in history)
                {
                    // Null entries get no row and add no height.
                    if (item != null)
                    {
                        _versionTreeGrid.Rows.Add();
                        usedheight += ROWHEIGHT;
                        rowindex = _versionTreeGrid.Rows.Count - 1;
                        colindex = 0;
                        string labeldate = string.Empty;
                        var curdate = item.Date;
                        // "g" gives the current culture's short date plus short time.
                        labeldate = curdate.ToString("g");
                        // Version
                        _versionTreeGrid.Rows[rowindex].Cells[colindex].Text = item.Version;
                        _versionTreeGrid.Rows[rowindex].Cells[colindex++].ReadOnly = true;
                        // User
                        _versionTreeGrid.Rows[rowindex].Cells[colindex].Text = item.Username;
                        _versionTreeGrid.Rows[rowindex].Cells[colindex++].ReadOnly = true;
                        // Date
                        _versionTreeGrid.Rows[rowindex].Cells[colindex].Text = labeldate;
                        _versionTreeGrid.Rows[rowindex].Cells[colindex++].ReadOnly = true;
                        // Comment
                        _versionTreeGrid.Rows[rowindex].Cells[colindex].Text = item.Comment;
                        _versionTreeGrid.Rows[rowindex].Cells[colindex++].ReadOnly = true;
                    }
                }
            }
            // Empty Margin
            tablelayoutpanel1.Rows.Add(TableLayoutSizeType.Absolute, MARGIN);
            usedheight += MARGIN;
            // Close Button
            tablelayoutpanel1.Rows.Add(TableLayoutSizeType.Absolute, LINEHEIGHT);
            usedheight += LINEHEIGHT;
            // Close
            {
                TableLayoutPanel buttonpanel = new TableLayoutPanel();
                tablelayoutpanel1.Controls.Add(buttonpanel, tablelayoutpanel1.Rows.Count - 1, collayout);
                buttonpanel.Rows.Add(TableLayoutSizeType.Weighted, 100);
                buttonpanel.Columns.Add(TableLayoutSizeType.Weighted, 100);
                buttonpanel.Columns.Add(TableLayoutSizeType.Absolute, BUTTONWIDTH);

                _okButton = new Button(Core.Locale.Message.Format("Close"));
                _okButton.Click += ButtonClickedDelegate;
                buttonpanel.Controls.Add(_okButton, buttonpanel.Rows.Count - 1, buttonpanel.Columns.Count - 1);

                // Added after the button is placed, so the button stays in column 1 with a margin
                // column on its right.
                buttonpanel.Columns.Add(TableLayoutSizeType.Absolute, MARGIN);

                // Caps the height at 61.8% of iheight, using integer division: 300 gives 185 and
                // 680 gives 420. With history and a version line the fixed rows sum to 178, and
                // each item adds 30, so from 9 items on the height stays at 420.
                int iheightmax = iheight * 618 / 1000;
                if (usedheight > iheightmax)
                    usedheight = iheightmax;
                Height = usedheight;
                // The width is the same base value, so the dialog is 300 or 680 wide.
                Width = iheight;

                // Any key-down on the dialog closes it with OK.
                KeyDown += KeyDownDelegate;

            }

        }

        public new DialogResult ShowDialog()
        {
            // With no main window available the dialog is shown without an owner.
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
                // A null parent falls back to the parameterless overload, which then chooses the
                // main window if there is one.
                return ShowDialog();
            }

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
                return base.ShowDialog(dialog);
            }
        }
        void ButtonClickedDelegate(object sender, EventArgs args)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        void KeyDownDelegate(object sender, KeyEventArgs args)
        {
            ButtonClickedDelegate(null, null);
        }
    }
}
