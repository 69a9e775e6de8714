/*
 * Collects the fields of one new task parameter in a fixed-size modal dialog. The constructor
 * stores whether the parameter is an output, builds the controls, then sets the result to Cancel.
 * The Add handler copies the boxes into the read-only properties and switches the result to Ok
 * before closing. Callers should read the properties only when DialogResult is Ok. After a cancel,
 * the pre-string and token hold empty strings, the name and value hold null, and the type holds
 * its default.
 */
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.ACT.WorkBench.Schematic.Gui
{
    public class AddTaskParameterDialog : Dialog
    {
        #region Fields

        private TableLayoutPanel _mainPanel;
        private TextBox _nameBox;
        private TextBox _preStringBox;
        private TextBox _tokenBox;
        private TextBox _valueBox;
        private ComboBox _typeBox;

        /// <summary>
        /// Set once in the constructor and read by Initialize, so it must be assigned before
        /// Initialize runs; it picks the title words and disables the token and value boxes.
        /// </summary>
        private bool _isOutput;

        #endregion // Fields

        /// <summary>
        /// Constructor
        /// </summary>
        public AddTaskParameterDialog(bool isOutput)
        {
            _isOutput = isOutput;
            ParameterPreString = ParameterToken = string.Empty;

            Initialize();
            // Set after Initialize so the dialog reports Cancel unless the Add handler later
            // replaces it with Ok.
            DialogResult = DialogResult.Cancel;

            Text = string.Format("Add an {0} parameter...", _isOutput ? "ouptut" : "input");
            // Equal minimum and maximum sizes stop resizing; the seven 30-pixel rows take 210 of
            // the 260 pixels of height.
            MinimumSize = MaximumSize = new Size(320, 260);
        }

        /// <summary>
        /// Initializes the dialog controls
        /// </summary>
        private void Initialize()
        {
            _mainPanel = new TableLayoutPanel();
            // Each row holds a label in the 100-pixel column and its editor in the 200-pixel
            // column, except row 0 (title) and row 6 (Add button), which span both columns.
            _mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 30);

            _mainPanel.Columns.Add(TableLayoutSizeType.Absolute, 100);
            _mainPanel.Columns.Add(TableLayoutSizeType.Absolute, 200);

            Label title = new Label(string.Format("New {0} Parameter:", _isOutput ? "Output" : "Input"));
            title.Font = new Font(title.Font.FamilyName, 12, FontStyle.Bold);
            _mainPanel.Controls.Add(title, 0, 0, 1, 2);

            Label nameBoxLabel = new Label("Name:");
            _mainPanel.Controls.Add(nameBoxLabel, 1, 0, 1, 1);
            _nameBox = new TextBox();
            _mainPanel.Controls.Add(_nameBox, 1, 1, 1, 1);

            Label typeLabel = new Label("Type:");
            _mainPanel.Controls.Add(typeLabel, 2, 0, 1, 1);
            _typeBox = new ComboBox();
            // The choices are exactly the enum's member names, so an item picked from the list
            // parses back in the Add handler.
            foreach (string type in System.Enum.GetNames(typeof(TaskParameterType)))
            {
                _typeBox.AddItem(type);
            }
            _mainPanel.Controls.Add(_typeBox, 2, 1, 1, 1);

            Label preStringLabel = new Label("Pre-string:");
            _mainPanel.Controls.Add(preStringLabel, 3, 0, 1, 1);
            _preStringBox = new TextBox();
            _mainPanel.Controls.Add(_preStringBox, 3, 1, 1, 1);            

            Label tokenLabel = new Label("Token:");
            _mainPanel.Controls.Add(tokenLabel, 4, 0, 1, 1);
            _tokenBox = new TextBox();
            // Outputs take no token or initial value, so both boxes are disabled and cannot be
            // edited for an output parameter.
            _tokenBox.Enabled = !_isOutput;
            _mainPanel.Controls.Add(_tokenBox, 4, 1, 1, 1);

            Label valueLabel = new Label("Initial Value:");
            _mainPanel.Controls.Add(valueLabel, 5, 0, 1, 1);
            _valueBox = new TextBox();
            _valueBox.Enabled = !_isOutput;
            _mainPanel.Controls.Add(_valueBox, 5, 1, 1, 1);

            Button addButton = new Button("Add");
            addButton.Click += AddButton_Click;
            _mainPanel.Controls.Add(addButton, 6, 0, 1, 2);

            SetControl(_mainPanel);
        }

        /// <summary>
        /// Add button click callback
        /// </summary>
        private void AddButton_Click(object sender, EventArgs args)
        {
            // No type picked yet: keep the dialog open with DialogResult still Cancel.
            if (string.IsNullOrEmpty(_typeBox.Text))
            {
                return;
            }

            ParameterName = _nameBox.Text;
            ParameterPreString = _preStringBox.Text;
            ParameterToken = _tokenBox.Text;
            // Enum.Parse throws if the text is not a member name. The exception escapes the
            // handler and the dialog stays open with DialogResult
            // still Cancel.
            ParameterType = (TaskParameterType)System.Enum.Parse(typeof(TaskParameterType), _typeBox.Text);
            ParameterValue = _valueBox.Text;

            DialogResult = DialogResult.Ok;
            Close();
        }

        #region Properties

        public string ParameterName { get; private set; }
        public TaskParameterType ParameterType { get; private set; }
        public string ParameterPreString { get; private set; }
        public string ParameterToken { get; private set; }
        public string ParameterValue { get; private set; }

        #endregion // Properties
    }

}
