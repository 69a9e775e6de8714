/*
 * Shows a modal picker that lists the connection names from ConnectionFactory in a combo box and
 * records the chosen name when OK is clicked. The constructor builds the layout once: instruction,
 * label, combo box, spacer and a right-aligned button row. Callers use the shared Instance, call
 * ShowDialog, and read GetConnectionName only after an OK result. Cancel, or Escape pressed on
 * either button, sets a Cancel result and leaves the stored name unchanged.
 */
using System;
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using EventArgs = Melmedex.UI.Toolkit.EventArgs;
using Melmedex.Core.Locale;
using com.melmedex.ingress.client.api;


namespace Melmedex.EKM.Dialogs
{
    class LaunchWebUiConnectionPickerDialog : Dialog
    {
        private static string CONNECTION_NAME_LABEL = Message.Format("Connection Name:");
        private static string TITLE = Message.Format("Launch EKM Web Client");
        private static string INSTRUCTION = Message.Format("Select the EKM connection to open");

        [Melmedex.Utilities.Sdk.Published(Melmedex.Utilities.Sdk.SupportLevel.Full)]
        public static LaunchWebUiConnectionPickerDialog Instance
        {
            get
            {
                // The dialog is built on first access and reused afterwards, so the combo list
                // holds only the connection names that existed when it was first built.
                if (_instance == null)
                {
                    _instance = new LaunchWebUiConnectionPickerDialog();
                }
                return _instance;
            }
        }
        private static LaunchWebUiConnectionPickerDialog _instance = null;

        /// <summary>
        /// Set only by the OK handler, so it stays empty until the first OK and keeps the earlier
        /// choice after a Cancel.
        /// </summary>
        private string _connectionName = "";
        private ComboBox _connectionComboBox;

        public string CurrentConnectionName { 
            // Reads the live selection, unlike _connectionName, which is captured only at OK time.
            get { return _connectionComboBox.SelectedText; }
        }
        private List<string> _connectionNameOptions = new List<string>();
        /// <summary>
        /// constructor
        /// </summary>
        public LaunchWebUiConnectionPickerDialog()
        {
            // dialog properties
            this.Text = TITLE;
            this.Width = 400;
            this.Height = 150;
            this.MinimizeBox = false;
            this.MaximizeBox = false;

            // set the main widget as a table layout panel
            TableLayoutPanelObsolete tlp = new TableLayoutPanelObsolete();
            // There is one full-width column, and each AddRow appends a row, so RowCount - 1
            // always addresses the row just added.
            tlp.AddColumn(SizeType.Percent, 100);
            this.SetControl(tlp);

            // The 20, 10 and 20 percent rows share whatever height is left after the fixed 8 and
            // 36 rows.
            tlp.AddRow(SizeType.Percent, 20);
            // instruction
            Label l = new Label(INSTRUCTION);
            l.Alignment = Alignment.Top;
            tlp.SetCell(l, tlp.RowCount - 1, 0);

            tlp.AddRow(SizeType.Percent, 10);
            // Connection Name field description
            Label cl = new Label(CONNECTION_NAME_LABEL);
            cl.Alignment = Alignment.BottomLeft;
            tlp.SetCell(cl, tlp.RowCount - 1, 0);

            tlp.AddRow(SizeType.Percent, 20);

            _connectionComboBox = new ComboBox();
            var connectionNames = ConnectionFactory.GetConnectionNames();
            int addedCount = 0;
            foreach (var connectionName in connectionNames)
            {
                _connectionComboBox.AddItem(connectionName);
                addedCount++;
            }
            // Index 0 is selected only when GetConnectionNames returned at least one name.
            if (addedCount > 0)
            {
                // With no names the combo box has no selection, and OK then stores whatever
                // SelectedText returns for an empty box.
                _connectionComboBox.SelectedIndex = 0;
            }
            tlp.SetCell(_connectionComboBox, tlp.RowCount - 1, 0);
            // subset the control panel with a new table with 3 columns
            tlp.AddRow(SizeType.Fixed, 8);
            // An empty label fills the fixed 8-unit spacer row.
            tlp.SetCell(new Label(), tlp.RowCount - 1, 0); // blanker
            tlp.AddRow(SizeType.Fixed, 36);

            TableLayoutPanelObsolete subpanel = new TableLayoutPanelObsolete();
            tlp.SetCell(subpanel, tlp.RowCount - 1, 0);
            subpanel.AddRow(SizeType.Percent, 100);
            subpanel.AddColumn(SizeType.Percent, 100);
            // The percent column takes all spare width, which pushes the two 80-wide buttons in
            // columns 1 and 2 to the right edge.
            subpanel.AddColumn(SizeType.Fixed, 80);
            subpanel.AddColumn(SizeType.Fixed, 80);

            Button okButton = new Button(Message.Format("OK"));
            okButton.Click += LaunchWebUiDelegate;
            // Escape is caught on the buttons, so it cancels while either button has focus.
            okButton.KeyDown += KeyDownDelegate;
            subpanel.SetCell(okButton, 0, 1);

            Button cancelButton = new Button(Message.Format("&Cancel"));
            cancelButton.Click += CancelDelegate;
            cancelButton.KeyDown += KeyDownDelegate;
            subpanel.SetCell(cancelButton, 0, 2);
        }

        public void SetConnectionNameOptions(List<string> options)
        {
            _connectionNameOptions = options;
        }

        public string GetConnectionName()
        {
            return _connectionName;
        }

        public DialogResult ShowDialog()
        {
                
            // If any link in the UIManager chain is null, the dialog is shown with no parent.
            if (Melmedex.UI.UIManager.Instance == null ||
                Melmedex.UI.UIManager.Instance.MainWindow == null ||
                Melmedex.UI.UIManager.Instance.MainWindow.Window == null)
            {
                return base.ShowDialog();
            }

            return base.ShowDialog(Melmedex.UI.UIManager.Instance.MainWindow.Window);
        }

        public DialogResult ShowDialog(Window parent)
        {
            if (parent == null)
            {
                // A null parent goes through the parameterless overload, which tries the main
                // window first.
                return this.ShowDialog();
            }
            return base.ShowDialog(parent);
        }


        private void LaunchWebUiDelegate(object sender, EventArgs args)
        {
            // okay clicked
            _connectionName = CurrentConnectionName;
            this.DialogResult = DialogResult.OK;
        }

        private void CancelDelegate(object sender, EventArgs args)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void KeyDownDelegate(object sender, KeyEventArgs args)
        {
            // escape key pressed in field
            if (args.KeyCode == Keys.Escape)
            {
                // Escape gives the same result as Cancel, and _connectionName is not touched.
                this.DialogResult = DialogResult.Cancel;
            }
        }
    }
}
