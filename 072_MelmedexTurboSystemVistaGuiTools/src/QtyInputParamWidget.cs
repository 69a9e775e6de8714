/*
 * Binds a TextBox to a workbench parameter value in a given design point, not to a property of the
 * current data reference. PopulateGUI and SwitchUnits read the parameter as a Quantity, show it
 * converted into the SI or imperial unit with the matching format string, and refresh a range
 * tooltip. On focus loss, the SIunits property of the current data reference decides which unit
 * the typed number is in. PopulateDataModel then parses and range-checks the number and stores it
 * with SetParameterInDesignPoint as the Quantity's string form. Errors go to the form's error
 * methods.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaGuiTools;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    public class QtyInputParamWidget : IFormWidget
    {
        private string _title;
        private TextBox _editor;
        private IFullContext _context;
        private IWorkbenchOperations _wbOperations;
        private DataReference _parameter;
        /// <summary>
        /// The parameter is read and written only inside this design point, which the DesignPoint
        /// property also exposes.
        /// </summary>
        private DataReference _designPoint;
        private string _siUnit;
        private string _imperialUnit;
        /// <summary>
        /// Format strings for string.Format, with the converted double as argument 0; there is one
        /// per unit system.
        /// </summary>
        private string _siFormat;
        private string _imperialFormat;
        private baseForm _guiform;
        /// <summary>
        /// True only during SwitchUnits. While the text is rewritten for a unit change, TextChanged
        /// passes true to ClearGUI; any other edit passes false.
        /// </summary>
        private Boolean _unitsflag;
        private string _min;
        private string _max;
        private ToolTip _toolTip;

        public QtyInputParamWidget(string title, TextBox editor, IFullContext context, IWorkbenchOperations wbOperations, DataReference parameter, DataReference designPoint, string siUnit, string imperialUnit, string siFormat, string imperialFormat, baseForm guiform, string min, string max, ToolTip toolTip)
        {
            _title = title;
            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _parameter = parameter;
            _designPoint = designPoint;
            _siUnit = siUnit;
            _imperialUnit = imperialUnit;
            _siFormat = siFormat;
            _imperialFormat = imperialFormat;
            _guiform = guiform;
            _unitsflag = false;
            _min = min;
            _max = max;
            _toolTip = toolTip;
            _editor.LostFocus += _editor_LostFocus;
            _editor.KeyPress += _editor_KeyPress;
            _editor.TextChanged += _editor_TextChanged;
        }

        void _editor_LostFocus(object sender, EventArgs e)
        {
            // The typed number is interpreted in the unit system stored in the SIunits property,
            // read under a read lock just before the commit.
            bool isSI;
            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            { isSI = (bool)_context.Project.GetProperty(_wbOperations.GetDataReference(), "SIunits"); }
            PopulateDataModel(isSI);
        }

        void _editor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Tab is captured here as well as Enter. Both keys move focus to the form, which makes
            // the editor lose focus and commit, and are then marked handled.
            if (e.KeyChar == '\r' || e.KeyChar == '\t')
            {
                _guiform.Focus();
                e.Handled = true;
            }

        }

        void _editor_TextChanged(object sender, EventArgs e)
        {
            _guiform.ClearGUI(_unitsflag);
        }

        public void RemoveEvents()
        {
            _editor.LostFocus -= _editor_LostFocus;
            _editor.KeyPress -= _editor_KeyPress;
            _editor.TextChanged -= _editor_TextChanged;
        }

        public DataReference DesignPoint
        {
            get { return _designPoint; }
        }

        public string PropertyName
        {
            // No property name, index -1 and Parameterized false: this widget is addressed only
            // through its design point and parameter.
            get { return null; }
        }

        public int Index
        {
            get { return -1; }
            set { }
        }

        public Control Ctrl
        {
            get { return _editor; }
        }

        public bool Parameterized()
        {
            return false;
        }

        public void PopulateDataModel(bool SIunits)
        {
            try
            {
                double inp;
                string useUnits;

                // NumberStyles.Float with a null provider accepts signs, decimals and exponents
                // such as 1.5e3 in the current culture; an empty box fails and raises the
                // FormatException.
                if (!double.TryParse(_editor.Text, NumberStyles.Float, null, out inp))
                { throw new FormatException("Invalid input for " + _title + ". Please check the value and try again"); }

                if (SIunits)
                { useUnits = _siUnit; }
                else
                { useUnits = _imperialUnit; }

                // The number is tagged with the unit of the active system, so 1500 typed while SI
                // is active becomes a Quantity of 1500 in _siUnit.
                Quantity qInp = new Quantity(inp, useUnits);

                if (_min != null)
                {
                    Quantity qMin = new Quantity(_min);
                    // Both sides are converted into useUnits before comparing, and a value equal
                    // to a bound passes.
                    if (qInp.GetConvertedValue(useUnits) < qMin.GetConvertedValue(useUnits))
                    { throw new ArgumentException(_title + " is below the minimum limit. Please check the value and try again"); }
                }

                if (_max != null)
                {
                    Quantity qMax = new Quantity(_max);
                    if (qInp.GetConvertedValue(useUnits) > qMax.GetConvertedValue(useUnits))
                    { throw new ArgumentException(_title + " is greater than the maximum limit. Please check the value and try again"); }
                }

                // Reached only when parsing and both checks succeed; the Quantity is passed in its
                // string form.
                _wbOperations.SetParameterInDesignPoint(_context, _designPoint, _parameter, qInp.ToString());
            }

            catch (FormatException ex)
            { _guiform.FormatError(ex, _editor); }

            catch (ArgumentException ax)
            { _guiform.ArgumentError(ax, _editor); }
        }

        public void PopulateGUI(bool SIunits)
        {
            PopulateGUICommon(SIunits);
        }

        public void PopulateResults(bool SIunits)
        { }

        public void SwitchUnits(bool SIunits)
        {
            // The flag is raised only around the text rewrite, so the TextChanged it fires carries
            // true; the flag is lowered again before returning.
            _unitsflag = true;
            PopulateGUICommon(SIunits);
            _unitsflag = false;
        }

        public void ClearResults(bool unitsFlag)
        { }

        /// <summary>
        /// Shared by PopulateGUI and SwitchUnits. It never changes the editor's Enabled state.
        /// </summary>
        private void PopulateGUICommon(bool SIunits)
        {
            string useUnits, useFormat;

            if (SIunits)
            {
                useUnits = _siUnit;
                useFormat = _siFormat;
            }
            else
            {
                useUnits = _imperialUnit;
                useFormat = _imperialFormat;
            }

            // The parameter value is cast to Quantity and then converted; for example, with
            // useFormat "{0:F2}" a value of 2.5 in the chosen unit shows as 2.50.
            Quantity qVal = (Quantity)_wbOperations.GetParameterValue(_context, _designPoint, _parameter);

            _editor.Text = string.Format(useFormat, qVal.GetConvertedValue(useUnits));

            // Tooltip bounds are converted and formatted the same way as the displayed value, so
            // they follow unit switches.
            if (_toolTip != null)
            {
                if (_min != null && _max != null)
                {
                    Quantity qMin = new Quantity(_min);
                    Quantity qMax = new Quantity(_max);
                    _toolTip.SetToolTip(this._editor, string.Format(useFormat, qMin.GetConvertedValue(useUnits)) + " < value < " + string.Format(useFormat, qMax.GetConvertedValue(useUnits)));
                }

                if (_min != null && _max == null)
                {
                    Quantity qMin = new Quantity(_min);
                    _toolTip.SetToolTip(this._editor, "value > " + string.Format(useFormat, qMin.GetConvertedValue(useUnits)));
                }

                if (_min == null && _max != null)
                {
                    Quantity qMax = new Quantity(_max);
                    _toolTip.SetToolTip(this._editor, "value < " + string.Format(useFormat, qMax.GetConvertedValue(useUnits)));
                }
                if (_min == null && _max == null)
                { _toolTip.SetToolTip(this._editor, ""); }
            }
        }
    }
}
