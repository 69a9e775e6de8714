/*
 * Asks for a field variable's name and quantity type and returns them through Data. The quantity
 * combo lists, in sorted order, those units-manager quantity names that are also in a fixed set.
 * It shows them translated, while a parallel list keeps the untranslated names, so Data can map
 * the selected index back to the untranslated name. Each edit of the name truncates an over-long
 * alias and locks the combo to the registry's type when the name is a predefined field variable.
 * It also enables OK only for a non-empty name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melmedex.Core.Locale;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.EngineeringData.DataModel;
using static Melmedex.EngineeringData.Core.Util;
using Locale = Melmedex.EngineeringData.Gui.Locale;

namespace Melmedex.EngineeringData.GUI.DialogBoxes
{
    public class FieldVariableDialog : PrebuiltDialog
    {
        private TextBox _txtName;
        private ComboBox _cmbQuantityType;

        public IFieldVariableData Data
        {
            get
            {
                // Reads the untranslated name at the combo's selected index; this works because
                // items were added to the combo and to _untranslatedQuantityNames in the same
                // order.
                return new FieldVariableData(_txtName.Text, _untranslatedQuantityNames[_cmbQuantityType.SelectedIndex]);
            }
        }

        /// <summary>
        /// Parallel to the combo items: entry i is the untranslated quantity name whose translated
        /// text is combo item i.
        /// </summary>
        private List<string> _untranslatedQuantityNames = new List<string>();

        public FieldVariableDialog()
            : base(DialogButtons.OK, DialogStyle.FixedSingle | DialogStyle.CenterOnParent | DialogStyle.CalculateSizeToContent)
        {
            InitializeForm();
        }

        private void InitializeForm()
        {
            Text = Locale.CreateFieldVariable;
            Size = new Size(275, 125);
            SetControl(InitializeGroupBox());
        }

        private TableLayoutPanel InitializeGroupBox()
        {
            var groupBox = new TableLayoutPanel();
            groupBox.Columns.Add(TableLayoutSizeType.Percent, 100);

            groupBox.Rows.Add(TableLayoutSizeType.Percent, 50);
            groupBox.Rows.Add(TableLayoutSizeType.Percent, 50);

            // OK starts disabled because the name box starts empty; the TextChanged handler below
            // re-enables it once a name is typed.
            OkButton.Enabled = false;
            _txtName = new TextBox();
            _txtName.TextChanged += delegate(object sender, TextBoxTextChangedEventArgs args)
            {
                // Data builds a new object from the current text and selection, so fvData reflects
                // the text just typed.
                FieldVariableData fvData = Data as FieldVariableData;
                if (FieldVariableHelper.Alias(fvData).Length > 31)
                {
                    StringBuilder builder = new StringBuilder();
                    // Copies characters until 28 non-whitespace ones have been kept; whitespace is
                    // copied but not counted. For a 40-letter name without spaces, the first 28
                    // letters remain, and any spaces among the kept letters come along too.
                    for (int i = 0, j = 0; i < 28 && j < fvData.VariableName.Length; j++)
                    {
                        if (!char.IsWhiteSpace(fvData.VariableName[j]))
                        {
                            i++;
                        }
                        builder.Append(fvData.VariableName[j]);
                    }
                    // After the box text is replaced, the error message still names the original,
                    // untruncated name held in fvData.
                    _txtName.Text = builder.ToString();
                    MessageBox.Show(this, Locale.NameIsTooLong(fvData.VariableName), "Error", MessageBoxType.Error, MessageBoxButtons.OK);
                }

                // Set quantity type to default quantity type, and disable if the variable is in the
                // predefined field registry. Otherwise enable.
                var fvQuantityType = FieldVariableRegistry.Instance().GetQuantityType(_txtName.Text);
                // A registry hit shows that type's translated name and disables the combo so the
                // user cannot change it; a miss only re-enables the combo and keeps the current
                // choice.
                if (fvQuantityType != null)
                {
                    _cmbQuantityType.Text = Message.FormatWithContext("Melviren.Units.GUI", fvQuantityType);
                    _cmbQuantityType.Enabled = false;
                }
                else
                {
                    _cmbQuantityType.Enabled = true;
                }

                // Enable the Ok button if the variable name is not empty
                OkButton.Enabled = !string.IsNullOrEmpty(_txtName.Text);
            };

            // Untranslated names are fed to the validation framework, so the code does not need
            // to change if a new language is added
            _cmbQuantityType = new ComboBox() { IsTextEditable = false };

            // Define the quantity types that can be specified for field variables
            ICollection<string> quantityNamesToAdd = new HashSet<string>()
            {
                "Acceleration",
                "Angle",
                "Angular Acceleration",
                "Angular Velocity",
                "Capacitance",
                "Current",
                "Decay Constant",
                "Density",
                "Dimensionless",
                "Electric Field",
                "Electric Flux Density",
                "Energy",
                "Energy Density by Mass",
                "Force Intensity",
                "Force Per Angular Unit",
                "Fracture Energy",
                "Fracture Energy Rate",
                "Gasket Stiffness",
                "Heat Flux",
                "Heat Generation",
                "Heat Rate",
                "Impulse Per Angular Unit",
                "Inductance",
                "Inverse Angle",
                "Inverse Length",
                "Length",
                "Magnetic Field Intensity",
                "Magnetic Flux",
                "Magnetic Flux Density",
                "Mass Flow",
                "Material Impedance",
                "Moment",
                "Moment of Inertia of Area",
                "Normalized Value",
                "PSD Acceleration",
                "PSD Displacement",
                "PSD Force",
                "PSD Pressure",
                "PSD Strain",
                "PSD Stress",
                "PSD Velocity",
                "Pressure",
                "Relative Permeability",
                "Relative Permittivity",
                "Rotational Damping",
                "Section Modulus",
                "Seebeck Coefficient",
                "Shear Strain",
                "Shock Velocity",
                "Stiffness",
                "Strain",
                "Strength",
                "Stress",
                "Temperature Difference",
                "Thermal Capacitance",
                "Thermal Conductance",
                "Time",
                "Velocity",
                "Voltage",
                "Volume",
                "Warping Factor",
                "Dynamic Viscosity",
                "Thermal Expansivity",
                "Seebeck Coefficient",
                "RS Acceleration Gravity",
                "Magnetic Permeability",
                "Thermal Conductivity",
                "Electrical Conductivity",
                "Specific Heat Capacity"
            };

            // Get all quantity names
            IEnumerable<string> quantityNames = UnitsManagerWrapper.GetQuantityNames();
            // The units-manager names are copied and sorted, so the combo lists quantities in
            // sorted order rather than in the order of the set above.
            var sortedQuantityNames = quantityNames.ToList();
            sortedQuantityNames.Sort();

            // Add the quantity names to the list
            foreach (string quantityName in sortedQuantityNames)
            {
                // Only names present both in the units manager and in the set are offered; a set
                // entry that the manager does not return is left out.
                if (quantityNamesToAdd.Contains(quantityName))
                {
                    _untranslatedQuantityNames.Add(quantityName);
                    _cmbQuantityType.AddItem(
                        Message.FormatWithContext(
                            "Melviren.Units.GUI",
                            quantityName));
                }
            }

            // Dimensionless is preselected through its translated text, the same form the combo
            // items use.
            _cmbQuantityType.Text = Message.FormatWithContext(
                "Melviren.Units.GUI",
                "Dimensionless");

            // Both rows use a 40/60 split between label and input; the last two arguments place
            // them in rows 0 and 1 of column 0.
            groupBox.Controls.Add(AddRow(new Control[] { new Label() { Text = Locale.VariableName, Alignment = Alignment.Left }, _txtName }, new[] { 40, 60 }), 0, 0);
            groupBox.Controls.Add(AddRow(new Control[] { new Label() { Text = Locale.QuantityType, Alignment = Alignment.Left }, _cmbQuantityType }, new[] { 40, 60 }), 1, 0);

            return groupBox;
        }

        /// <summary>
        /// Create a single row of controls, one column per control, with the given column widths
        /// </summary>
        /// <param name="controls">Array of controls that represents a row of cells</param>
        /// <param name="percents">Column width for each of the columns</param>
        private static TableLayoutPanel AddRow(Control[] controls, int[] percents = null)
        {
            var panel = new TableLayoutPanel();
            // always one row
            panel.Rows.Add(TableLayoutSizeType.Percent, 100);
            // Each control gets its own column in a single-row panel; percents, when given, needs
            // an entry for every control.
            for (int col = 0; col < controls.Count(); col++)
            {
                // resize to multiple columns to content if column size is zero
                var type = TableLayoutSizeType.Percent;
                //Needed to insure columsn are same size.
                int width = 100 / controls.Length;
                // Column sizing per entry: 0 means size to content, a negative value means a fixed
                // width of its absolute value, and a positive value means a percentage. Without
                // percents every column gets 100 / count percent, for example 33 each for three
                // controls.
                if (percents != null && percents[col] == 0)
                {
                    type = TableLayoutSizeType.AutoSize;
                }
                else if (percents != null && percents[col] < 0)
                {
                    type = TableLayoutSizeType.Fixed;
                    width = -percents[col];
                }
                else if (percents != null)
                {
                    type = TableLayoutSizeType.Percent;
                    width = percents[col];
                }
                panel.Columns.Add(type, width);
                // always one row
                panel.Controls.Add(controls[col], 0, col);
            }
            return panel;
        }

    }
}
