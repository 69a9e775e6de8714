/*
 * A modal dialog that collects one file name or path, either typed or picked through a Browse file
 * chooser, and returns it through FilePath. The isOutput flag changes only the title and heading
 * text, so the same layout serves both the input and the output file operations. Add copies the
 * text box into FilePath without any checks, sets OK and closes, so FilePath may be empty and
 * callers test it.
 */
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.ACT.WorkBench.Schematic.Gui
{
    using UI = Melmedex.UI;

    public class AddTaskFileDialog : Dialog
    {
        public AddTaskFileDialog(bool isOutput)
        {
            // This must be set before Initialize runs, because Initialize uses it to build the
            // heading text.
            _isOutput = isOutput;
            Initialize();
            this.DialogResult = UI.Toolkit.DialogResult.None;
            this.Text = isOutput ? "Add an output file..." : "Add an input file...";
            this.MinimumSize = this.MaximumSize = new Size(320, 200);
        }

        #region Variables

        TableLayoutPanel _mainPanel = null;
        TextBox _valueBox = null;
        bool _isOutput = false;

        #endregion

        #region Methods

        private void Initialize()
        {
            _mainPanel = new TableLayoutPanel();

            // The grid has five fixed rows and two columns. The heading and the Add button span
            // both columns, and row 1 holds no control.
            _mainPanel.Rows.Add(TableLayoutSizeType.Fixed, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Fixed, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Fixed, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Fixed, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Fixed, 30);

            _mainPanel.Columns.Add(TableLayoutSizeType.Fixed, 100);
            _mainPanel.Columns.Add(TableLayoutSizeType.Fixed, 200);


            Label inputLabel = new Label(string.Format("New {0} File:", _isOutput ? "Output" : "Input"));
            inputLabel.Font = new Font(inputLabel.Font.FamilyName, 12f, FontStyle.Bold);
            _mainPanel.Controls.Add(inputLabel, 0, 0, 1, 2);

            Label label0 = new Label("File name or path:");
            _mainPanel.Controls.Add(label0, 2, 0, 1, 1);

            _valueBox = new TextBox();
            _mainPanel.Controls.Add(_valueBox, 2, 1, 1, 1);

            Button browseButton = new Button("Browse...");
            browseButton.Click += BrowseButton_Click;
            _mainPanel.Controls.Add(browseButton, 3, 1, 1, 1);

            Button addButton = new Button("Add");
            addButton.Click += AddButton_Click;
            _mainPanel.Controls.Add(addButton, 4, 0, 1, 2);

            SetControl(_mainPanel);
        }

        private void BrowseButton_Click(object sender, EventArgs args)
        {
            string path = "";
            int filterIndex = 0;
            // path and filterIndex are passed by ref so the chooser can write back the selection.
            // Whatever path holds afterwards overwrites the text box, including the initial empty
            // string if the chooser leaves it unchanged.
            FileDialog.ShowFileDialog(this, false, "", "All files (*.*)|*.*", 0, ref path, ref filterIndex,
                "Select a file...", "", false);

            _valueBox.Text = path;
        }

        private void AddButton_Click(object sender, EventArgs args)
        {
            // The text is taken as is, whether empty, relative or rooted. Interpreting it is left
            // to the calling operation.
            this.FilePath = _valueBox.Text;

            this.DialogResult = UI.Toolkit.DialogResult.OK;
            Close();
        }

        #endregion

        #region Properties

        public string FilePath
        {
            get;
            private set;
        }

        #endregion
    }
}
