namespace Melmedex.TurboSystem.VistaGuiTools {
    /// <summary>
    /// Widget for handling a radio button on a form
    /// </summary>
    public class RadioBtnWidget : IFormWidget {
        private System.Windows.Forms.RadioButton _editor;
        private Melmedex.Core.Commands.IFullContext _context;
        private Melmedex.TurboSystem.VistaCommonTools.IWorkbenchOperations _wbOperations;
        private string _propertyName;
        private int _index;

        /// <summary>
        /// Construtor of the radio button widget
        /// </summary>
        public RadioBtnWidget(
                        System.Windows.Forms.RadioButton editor,
                        Melmedex.Core.Commands.IFullContext context,
                        Melmedex.TurboSystem.VistaCommonTools.IWorkbenchOperations wbOperations,
                        string propertyName) {

            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;
            // -1 marks a scalar property; see PopulateDataModel.
            _index = -1;

            _editor.CheckedChanged += new System.EventHandler(_editor_CheckedChanged);
        }

        /// <summary>
        /// Construtor of the radio button widget
        /// </summary>
        public RadioBtnWidget(
                        System.Windows.Forms.RadioButton editor,
                        Melmedex.Core.Commands.IFullContext context,
                        Melmedex.TurboSystem.VistaCommonTools.IWorkbenchOperations wbOperations,
                        string propertyName,
                        int index) {

            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;
            // Use a non-negative index when the property is a List<bool> shared by several
            // buttons.
            _index = index;

            _editor.CheckedChanged += new System.EventHandler(_editor_CheckedChanged);
        }

        /// <summary>
        /// Fires for both check and uncheck. The SI flag is fixed at true because this widget
        /// ignores units.
        /// </summary>
        void _editor_CheckedChanged(object sender, System.EventArgs e) {
            PopulateDataModel(true);
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void RemoveEvents() {
            // A new delegate for the same instance and method compares equal to the one added in
            // the constructor, so this detaches the original handler.
            _editor.CheckedChanged -= new System.EventHandler(_editor_CheckedChanged);
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public Melmedex.Core.DataModel.DataReference DesignPoint {
            // No design point is tracked; data is always addressed through the workbench data
            // reference.
            get { return null; }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public string PropertyName {
            get { return _propertyName; }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public int Index {
            // The setter lets the caller repoint the button at another list element after
            // construction.
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public System.Windows.Forms.Control Ctrl {
            get { return _editor; }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public bool Parameterized() {
            // Radio buttons never carry an expression.
            return false;
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void PopulateDataModel(bool SIunits) {
            bool newValue = _editor.Checked;


            // The whole read-modify-write runs under one write lock, so no other writer can change
            // the list between reading it and storing it back.
            using (_context.ContainerWriteLock(_wbOperations.GetDataReference().Container)) {
                // An index of -1 means the property holds a single bool. Any index from 0 up means
                // the property holds a List<bool> and this button owns one element of it. That
                // list must already have an element at _index, or the indexer throws.
                if (_index > -1) {
                    System.Collections.Generic.List<bool> valueList = (System.Collections.Generic.List<bool>)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                    valueList[_index] = newValue;
                    // The same list is passed back through SetProperty rather than relying on the
                    // in-place edit alone, so the project records the property as set.
                    _context.Project.SetProperty(_wbOperations.GetDataReference(), _propertyName, valueList);
                }
                else {
                    // This runs for both checking and unchecking. When another button in the group
                    // is chosen, this one writes false, so a group of scalar buttons leaves
                    // exactly one property true.
                    _context.Project.SetProperty(_wbOperations.GetDataReference(), _propertyName, newValue);
                }
            }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void PopulateGUI(bool SIunits) {
            bool displayValue;
            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container)) {
                if (_index > -1) {
                    System.Collections.Generic.List<bool> valueList = (System.Collections.Generic.List<bool>)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                    displayValue = valueList[_index];
                }
                else {
                    displayValue = (bool)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                }
            }
            // Setting Checked here raises CheckedChanged when the value changes, and that writes
            // the same value back through PopulateDataModel. The assignment stays outside the read
            // lock so that write lock is not requested while the read lock is held.
            _editor.Checked = displayValue;
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void PopulateResults(bool SIunits) {
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void SwitchUnits(bool SIunits) {
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void ClearResults(bool unitsFlag) {
        }
    }

    /// <summary>
    /// Widget for handling a part of a form that needs capturing of a mouse click
    /// </summary>
    public class RegionWidget : IFormWidget {
        /// <summary>
        /// Held as the base Control so both constructors can share the click handler.
        /// </summary>
        private System.Windows.Forms.Control _editor;

        /// <summary>
        /// Construtor for the region widget for group boxes
        /// </summary>
        public RegionWidget(System.Windows.Forms.GroupBox editor) {
            _editor = editor;
            _editor.Click += new System.EventHandler(_editor_Click);
        }

        /// <summary>
        /// Construtor for the region widget for panels
        /// </summary>
        public RegionWidget(System.Windows.Forms.Panel editor) {
            _editor = editor;
            _editor.Click += new System.EventHandler(_editor_Click);
        }

        /// <summary>
        /// Clicking an empty region moves focus onto it, so a text field that had focus gets
        /// LostFocus and saves its value.
        /// </summary>
        void _editor_Click(object sender, System.EventArgs e) {
            _editor.Focus();
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void RemoveEvents() {
            _editor.Click -= new System.EventHandler(_editor_Click);
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public Melmedex.Core.DataModel.DataReference DesignPoint {
            get { return null; }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public string PropertyName {
            // "none" marks a widget with no bound property.
            get { return "none"; }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public int Index {
            // Always -1 and the setter ignores values, because this widget binds to no data.
            get { return -1; }
            set { }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public System.Windows.Forms.Control Ctrl {
            get { return _editor; }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public bool Parameterized() {
            return false;
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void PopulateDataModel(bool SIunits) {
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void PopulateGUI(bool SIunits) {
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void PopulateResults(bool SIunits) {
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void SwitchUnits(bool SIunits) {
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void ClearResults(bool unitsFlag) {
        }
    }

    /// <summary>
    /// Widget for handling a text editor and saving the value to the data model
    /// </summary>
    public class TextWidget : IFormWidget {
        private System.Windows.Forms.TextBox _editor;
        private Melmedex.Core.Commands.IFullContext _context;
        private Melmedex.TurboSystem.VistaCommonTools.IWorkbenchOperations _wbOperations;
        private string _propertyName;

        /// <summary>
        /// Construtor for the TextWidget
        /// </summary>
        public TextWidget(
                        System.Windows.Forms.TextBox editor,
                        Melmedex.Core.Commands.IFullContext context,
                        Melmedex.TurboSystem.VistaCommonTools.IWorkbenchOperations wbOperations,
                        string propertyName) {

            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;

            // Edits are saved both on focus loss and on Enter. Pressing Enter and then leaving the
            // field saves the same text twice.
            _editor.LostFocus += new System.EventHandler(_editor_LostFocus);
            _editor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(_editor_KeyPress);
        }

        /// <summary>
        /// The SI flag is fixed at true because text values carry no units.
        /// </summary>
        void _editor_LostFocus(object sender, System.EventArgs e) {
            // Update the model
            PopulateDataModel(true);
        }

        void _editor_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            // Check the return character c=13
            if (e.KeyChar == (char)13) {
                // Update the model
                PopulateDataModel(true);
                // Marking the key handled stops the text box from processing the Enter character
                // further.
                e.Handled = true;
            }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void RemoveEvents() {
            _editor.LostFocus -= new System.EventHandler(_editor_LostFocus);
            _editor.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(_editor_KeyPress);
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public Melmedex.Core.DataModel.DataReference DesignPoint {
            get { return null; }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public string PropertyName {
            get { return _propertyName; }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public int Index {
            // Always -1: a text widget binds to a whole scalar property, never a list element.
            get { return -1; }
            set { }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public System.Windows.Forms.Control Ctrl {
            get { return _editor; }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public bool Parameterized() {
            // Text fields here never carry an expression.
            return false;
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void PopulateDataModel(bool SIunits) {
            using (_context.ContainerWriteLock(_wbOperations.GetDataReference().Container)) {
                // The raw text is stored as a string with no parsing or validation, so an empty
                // field stores an empty string.
                _context.Project.SetProperty(_wbOperations.GetDataReference(), _propertyName, _editor.Text);
            }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void PopulateGUI(bool SIunits) {
            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container)) {
                // The property must hold a string or null, or the cast throws. A null value shows
                // as an empty text box.
                _editor.Text = (string)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
            }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void PopulateResults(bool SIunits) {
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void SwitchUnits(bool SIunits) {
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void ClearResults(bool unitsFlag) {
        }
    }

    /// <summary>
    /// Widget for handling a units label field
    /// </summary>
    public class UnitsWidget : IFormWidget {
        private System.Windows.Forms.Label _editor;
        private string _siUnit;
        private string _imperialUnit;

        /// <summary>
        /// Construtor for the units widget that takes the SI and the Imperial units in text
        /// </summary>
        public UnitsWidget(System.Windows.Forms.Label editor, string siUnit, string imperialUnit) {
            _editor = editor;
            _siUnit = siUnit;
            _imperialUnit = imperialUnit;
            // Clicking the label requests focus so that an editing field can lose focus and save,
            // as in RegionWidget.
            _editor.Click += new System.EventHandler(_editor_Click);
        }

        void _editor_Click(object sender, System.EventArgs e) {
            _editor.Focus();
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void RemoveEvents() {
            _editor.Click -= new System.EventHandler(_editor_Click);
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public Melmedex.Core.DataModel.DataReference DesignPoint {
            get { return null; }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public string PropertyName {
            // "none" marks a widget with no bound property.
            get { return "none"; }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public int Index {
            get { return -1; }
            set { }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public System.Windows.Forms.Control Ctrl {
            get { return _editor; }
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public bool Parameterized() {
            return false;
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void PopulateDataModel(bool SIunits) {
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void PopulateGUI(bool SIunits) {
            // True selects the SI unit text and false the imperial one. This widget holds only the
            // label text and never touches the data model.
            if (SIunits)
                _editor.Text = _siUnit;
            else
                _editor.Text = _imperialUnit;
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void PopulateResults(bool SIunits) {
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void SwitchUnits(bool SIunits) {
            // Same mapping as PopulateGUI, so a unit switch and a refresh always show the same
            // label.
            if (SIunits)
                _editor.Text = _siUnit;
            else
                _editor.Text = _imperialUnit;
        }

        /// <summary>
        /// See IFormWidget
        /// </summary>
        public void ClearResults(bool unitsFlag) {
        }
    }

    /// <summary>
    /// Standard Interface for describing a form widget
    /// </summary>
    public interface IFormWidget {
        /// <summary>
        /// Reference to the design point that the widget addresses
        /// </summary>
        Melmedex.Core.DataModel.DataReference DesignPoint { get; }

        /// <summary>
        /// Name of the property stored in the data model
        /// </summary>
        string PropertyName { get; }

        /// <summary>
        /// Index to the data model because of meaning of variable stored therre (e.g., a list is stored)
        /// </summary>
        int Index { get; set; }

        /// <summary>
        /// Reference to the GUI control
        /// </summary>
        System.Windows.Forms.Control Ctrl { get; }

        /// <summary>
        /// Check if an entity has an expression assigned to it
        /// </summary>
        bool Parameterized();

        /// <summary>
        /// Populate the data model from the GUI widget
        /// </summary>
        void PopulateDataModel(bool SIunits);

        /// <summary>
        /// Populate the GUI from the data model
        /// </summary>
        void PopulateGUI(bool SIunits);

        /// <summary>
        /// Populate the results
        /// </summary>
        void PopulateResults(bool SIunits);

        /// <summary>
        /// Switch Units between the metric and the imperial systems
        /// </summary>
        void SwitchUnits(bool SIunits);

        /// <summary>
        /// Clear the results
        /// </summary>
        void ClearResults(bool unitsFlag);

        /// <summary>
        /// Remove events Raised from the Widget control
        /// </summary>
        void RemoveEvents();
    }
}
