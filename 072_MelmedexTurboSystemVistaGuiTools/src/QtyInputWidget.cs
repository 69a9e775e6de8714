/*
 * Binds a TextBox to a Quantity property of the workbench's current data reference, either the
 * whole property or, when an index of 0 or more is set, one element of a List<Quantity> property.
 * Display goes through PopulateGUICommon, which reads under a read lock, converts the value to the
 * SI or imperial unit chosen by the caller and formats it. PopulateGUI also sets the enabled
 * state, while SwitchUnits only rewrites the text and tooltip. Losing focus or pressing Enter
 * commits the value. The SIunits property picks the unit of the typed number, and
 * PopulateDataModel parses and range-checks it, then writes a Quantity back under a write lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaGuiTools;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    public class QtyInputWidget : IFormWidget
    {
        private string _title;
        private TextBox _editor;
        private IFullContext _context;
        private IWorkbenchOperations _wbOperations;
        private string _propertyName;
        /// <summary>
        /// -1 selects the scalar property; a value above -1 is a position in a List&lt;Quantity&gt;
        /// and is also used in the parameter key Name[index].
        /// </summary>
        private int _index;
        private string _siUnit;
        private string _imperialUnit;
        private string _siFormat;
        private string _imperialFormat;
        private baseForm _guiform;
        /// <summary>
        /// Set once at construction: false keeps the editor disabled, and true lets
        /// parameterization decide.
        /// </summary>
        private Boolean _enabled;
        /// <summary>
        /// True only inside SwitchUnits, so the TextChanged caused by the unit rewrite reaches
        /// ClearGUI with true, while user edits pass false.
        /// </summary>
        private Boolean _unitsflag;
        /// <summary>
        /// Bound strings are turned into Quantity objects at each check; null leaves that side
        /// open.
        /// </summary>
        private string _min;
        private string _max;
        private ToolTip _toolTip;

        /// <summary>
        /// Scalar form, with index -1. Both constructors attach the three editor handlers that
        /// RemoveEvents detaches.
        /// </summary>
        public QtyInputWidget(string title, TextBox editor, IFullContext context, IWorkbenchOperations wbOperations, string propertyName, string siUnit, string imperialUnit, string siFormat, string imperialFormat, baseForm guiform, Boolean enabled, string min, string max, ToolTip toolTip)
        {
            _title = title;
            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;
            _index = -1;

            _siUnit = siUnit;
            _imperialUnit = imperialUnit;
            _siFormat = siFormat;
            _imperialFormat = imperialFormat;
            _guiform = guiform;
            _enabled = enabled;
            _unitsflag = false;
            _min = min;
            _max = max;
            _toolTip = toolTip;
            _editor.LostFocus += _editor_LostFocus;
            _editor.KeyPress += _editor_KeyPress;
            _editor.TextChanged += _editor_TextChanged;
        }

        /// <summary>
        /// Element form: the index must lie inside the list whenever the property is read or
        /// written.
        /// </summary>
        public QtyInputWidget(string title, TextBox editor, IFullContext context, IWorkbenchOperations wbOperations, string propertyName, int index, string siUnit, string imperialUnit, string siFormat, string imperialFormat, baseForm guiform, Boolean enabled, string min, string max, ToolTip toolTip)
        {
            _title = title;
            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;
            _index = index;

            _siUnit = siUnit;
            _imperialUnit = imperialUnit;
            _siFormat = siFormat;
            _imperialFormat = imperialFormat;
            _guiform = guiform;
            _enabled = enabled;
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
            // which is read under a read lock just before the commit.
            bool isSI;
            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            { isSI = (bool)_context.Project.GetProperty(_wbOperations.GetDataReference(), "SIunits"); }
            PopulateDataModel(isSI);
        }

        void _editor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus to the form, so the editor loses focus and commits; marking the
            // key handled keeps it out of the text box. Tab is not captured here.
            if (e.KeyChar == '\r')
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
            get { return null; }
        }

        public string PropertyName
        {
            get { return _propertyName; }
        }

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public Control Ctrl
        {
            get { return _editor; }
        }

        public bool Parameterized()
        {
            // Queries the same key as PopulateGUI: property P with index 2 is checked as P[2], and
            // index -1 is checked as P.
            if (_index > -1)
            { return _wbOperations.IsPropertyParameterized(_context, _wbOperations.GetDataReference(), _propertyName + "[" + _index + "]"); }
            else
            { return _wbOperations.IsPropertyParameterized(_context, _wbOperations.GetDataReference(), _propertyName); }
        }

        public void PopulateDataModel(bool SIunits)
        {
            try
            {
                double inp;
                string useUnits;

                // The Float style accepts signs, decimals and exponents in the current culture.
                // Anything else, including an empty box, raises the FormatException shown through
                // FormatError.
                if (!double.TryParse(_editor.Text, NumberStyles.Float, null, out inp))
                { throw new FormatException("Invalid input for " + _title +". Please check the value and try again"); }

                if (SIunits)
                { useUnits = _siUnit; }
                else
                { useUnits = _imperialUnit; }

                // For example, 300 typed while imperial is active becomes a Quantity of 300 in
                // _imperialUnit. qInp keeps that unit, and qInp itself is what gets stored.
                Quantity qInp = new Quantity(inp, useUnits);

                if(_min != null)
                {
                    Quantity qMin = new Quantity(_min);
                    // Both sides are converted to useUnits before comparing, and the bounds are
                    // inclusive, so a value equal to _min or _max passes.
                    if (qInp.GetConvertedValue(useUnits) < qMin.GetConvertedValue(useUnits))
                    { throw new ArgumentException(_title + " is below the minimum limit. Please check the value and try again"); }
                }

                if (_max != null)
                {
                    Quantity qMax = new Quantity(_max);
                    if (qInp.GetConvertedValue(useUnits) > qMax.GetConvertedValue(useUnits))
                    { throw new ArgumentException(_title + " is greater than the maximum limit. Please check the value and try again"); }
                }

                // Reached only when every check passed, so invalid text never changes the data
                // model.
                using (_context.ContainerWriteLock(_wbOperations.GetDataReference().Container))
                {
                    // An element write replaces one entry in the list returned by GetProperty and
                    // sets the whole list back.
                    if (_index > -1)
                    {
                        List<Quantity> tempList = (List<Quantity>)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                        tempList[_index] = qInp;
                        _context.Project.SetProperty(_wbOperations.GetDataReference(), _propertyName, tempList);
                    }
                    else
                    {
                        _context.Project.SetProperty(_wbOperations.GetDataReference(), _propertyName, qInp);
                    }
                }
            }

            catch (FormatException ex)
            { _guiform.FormatError(ex, _editor); }

            catch (ArgumentException ax)
            { _guiform.ArgumentError(ax, _editor); }
        }

        /// <summary>
        /// Fills the text and tooltip first, then recomputes Enabled; SwitchUnits skips this second
        /// step.
        /// </summary>
        public void PopulateGUI(bool SIunits)
        {
            PopulateGUICommon(SIunits);

            // An editor enabled at construction is turned off while its property, or its element,
            // is parameterized.
            if (_enabled)
            {
                if (_index > -1)
                { _editor.Enabled = !_wbOperations.IsPropertyParameterized(_context, _wbOperations.GetDataReference(), _propertyName + "[" + _index + "]"); }
                else
                { _editor.Enabled = !_wbOperations.IsPropertyParameterized(_context, _wbOperations.GetDataReference(), _propertyName); }
            }

            else
            { _editor.Enabled = false; }
        }

        public void PopulateResults(bool SIunits)
        {}

        public void SwitchUnits(bool SIunits)
        {
            _unitsflag = true;
            PopulateGUICommon(SIunits);
            _unitsflag = false;
        }

        public void ClearResults(bool unitsFlag)
        {}

        /// <summary>
        /// Chooses the unit and the format together, so the value and the tooltip bounds are shown
        /// in the same system.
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

            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                if (_index > -1)
                {
                    List<Quantity> tempList1 = (List<Quantity>)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                    // The list element is converted and formatted inside the lock; for example,
                    // format "{0:F1}" on 12.34 gives 12.3.
                    _editor.Text = string.Format(useFormat, tempList1[_index].GetConvertedValue(useUnits));
                }
                else
                {
                    Quantity qVal = (Quantity)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                    _editor.Text = string.Format(useFormat, qVal.GetConvertedValue(useUnits));
                }
            }

            // Exactly one branch matches the null pattern of the bounds; with no bounds the
            // tooltip text is cleared.
            if (_toolTip != null)
            {
                if (_min != null && _max != null)
                {
                    Quantity qMin = new Quantity(_min);
                    Quantity qMax = new Quantity(_max);
                    _toolTip.SetToolTip(this._editor, string.Format(useFormat, qMin.GetConvertedValue(useUnits)) +" < value < " + string.Format(useFormat, qMax.GetConvertedValue(useUnits)));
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
