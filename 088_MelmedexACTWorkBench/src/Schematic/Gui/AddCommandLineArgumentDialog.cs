/*
 * A modal dialog that lets the user either type a command line argument or pick one from a list of
 * file names supplied by the caller, and returns the choice through Argument. The constructor
 * stores the file list before calling Initialize, because Initialize reads that list to fill the
 * combo box. Pressing Add resolves Argument, sets the result to OK and closes the dialog. Callers
 * should read Argument only after an OK result.
 */
using System.Collections.Generic;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.ACT.WorkBench.Schematic.Gui
{
    using UI = Melmedex.UI;

    public class AddCommandLineArgumentDialog : Dialog
    {
        public AddCommandLineArgumentDialog(IEnumerable<string> files)
        {
            // This must be assigned before Initialize runs, since Initialize enumerates _files and
            // a null sequence would throw there.
            _files = files;
            Initialize();
            this.DialogResult = UI.Toolkit.DialogResult.None;
            this.Text = "Add a command line argument...";
            // Setting the minimum and maximum to the same 320 x 230 size keeps the dialog from
            // being resized.
            this.MinimumSize = this.MaximumSize = new Size(320, 230);
        }

        #region Variables

        TableLayoutPanel _mainPanel = null;
        TextBox _valueBox = null;
        ComboBox _fileBox = null;
        IEnumerable<string> _files = null;

        #endregion

        #region Methods

        private void Initialize()
        {
            _mainPanel = new TableLayoutPanel();

            // The grid has six 30-pixel rows and two columns that are 100 and 200 wide. The
            // heading, the "-or-" label and the Add button pass 2 as the last argument, so each of
            // them covers both columns of its row. Row 1 gets no control and acts as a spacer.
            _mainPanel.Rows.Add(TableLayoutSizeType.Fixed, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Fixed, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Fixed, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Fixed, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Fixed, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Fixed, 30);

            _mainPanel.Columns.Add(TableLayoutSizeType.Fixed, 100);
            _mainPanel.Columns.Add(TableLayoutSizeType.Fixed, 200);


            Label inputLabel = new Label("New Command Line Argument:");
            inputLabel.Font = new Font(inputLabel.Font.FamilyName, 12f, FontStyle.Bold);
            _mainPanel.Controls.Add(inputLabel, 0, 0, 1, 2);

            Label label0 = new Label("Value:");
            _mainPanel.Controls.Add(label0, 2, 0, 1, 1);

            _valueBox = new TextBox();
            _mainPanel.Controls.Add(_valueBox, 2, 1, 1, 1);

 
            Label orLabel = new Label("-or-");
            _mainPanel.Controls.Add(orLabel, 3, 0, 1, 2);

            Label label1 = new Label("File:");
            _mainPanel.Controls.Add(label1, 4, 0, 1, 1);

            _fileBox = new ComboBox();
            // The blank first item lets the combo box show no file. It also makes Count one higher
            // than the number of files, which AddButton_Click takes into account.
            _fileBox.AddItem("");
            foreach (string f in _files)
            {
                _fileBox.AddItem(f);
            }
            _mainPanel.Controls.Add(_fileBox, 4, 1, 1, 1);

            Button addButton = new Button("Add");
            addButton.Click += AddButton_Click;
            _mainPanel.Controls.Add(addButton, 5, 0, 1, 2);

            SetControl(_mainPanel);
        }

        private void AddButton_Click(object sender, EventArgs args)
        {
            Argument = _valueBox.Text;

            // A typed value always wins. The file box is used only when the text box is empty, at
            // least one real file sits beyond the blank item (Count > 1), and the selected text is
            // non-empty. For example, a value of "" with "a.dat" selected gives "a.dat", while
            // "-v" with a file selected gives "-v".
            if(string.IsNullOrEmpty(Argument)
                && _fileBox.Count > 1 && !string.IsNullOrEmpty(_fileBox.Text))
            {
                Argument = _fileBox.Text;
            }

            // Turns a null result into an empty string, so that callers always get a non-null
            // value and can test it with IsNullOrEmpty.
            if (Argument == null) Argument = string.Empty;

            this.DialogResult = UI.Toolkit.DialogResult.OK;
            Close();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Only the Add handler sets this property. It stays null if the dialog closes any other
        /// way.
        /// </summary>
        public string Argument
        {
            get;
            private set;
        }

        #endregion
    }
}
