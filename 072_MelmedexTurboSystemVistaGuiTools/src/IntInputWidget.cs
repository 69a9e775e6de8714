/*
 * Binds a WinForms TextBox to an integer property of the workbench's current data reference. It
 * holds either the whole property or, when an index of 0 or more is given, one element of a
 * List<int> property. PopulateGUI reads the value under a container read lock, writes it into the
 * text box, sets a range tooltip and decides whether the box can be edited. Losing focus, or
 * pressing Enter (which moves focus to the form), runs PopulateDataModel, which parses and
 * range-checks the text and writes it back under a write lock. Parse and range failures are passed
 * to the form's error methods instead of propagating, and any text edit asks the form to clear its
 * GUI.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaGuiTools;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    public class IntInputWidget : IFormWidget
    {
        private string _title;
        private TextBox _editor;
        private IFullContext _context;
        private IWorkbenchOperations _wbOperations;
        private string _propertyName;
        /// <summary>
        /// -1 selects the scalar property; any value above -1 is a position in a List&lt;int&gt;
        /// and also appears in the parameter key as Name[index].
        /// </summary>
        private int _index;
        private baseForm _guiform;
        /// <summary>
        /// When false the editor is always disabled; when true it is disabled only while the
        /// property is parameterized.
        /// </summary>
        private Boolean _enabled;
        /// <summary>
        /// Optional bounds kept as strings and parsed with int.Parse at each check; null means no
        /// bound on that side.
        /// </summary>
        private string _min;
        private string _max;
        private ToolTip _toolTip;

        /// <summary>
        /// Scalar form, which sets the index to -1. Both constructors attach three handlers to the
        /// editor, and RemoveEvents detaches them again.
        /// </summary>
        public IntInputWidget(string title, TextBox editor, IFullContext context, IWorkbenchOperations wbOperations, string propertyName, baseForm guiform, Boolean enabled, string min, string max, ToolTip toolTip)
        {
            _title = title;
            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;
            _index = -1;
            _guiform = guiform;
            _enabled = enabled;
            _min = min;
            _max = max;
            _toolTip = toolTip;
            _editor.LostFocus += _editor_LostFocus;
            _editor.KeyPress += _editor_KeyPress;
            _editor.TextChanged += _editor_TextChanged;
        }

        /// <summary>
        /// Element form: the index picks one entry of a List&lt;int&gt; property, so it must lie
        /// inside the list whenever PopulateGUI or PopulateDataModel runs.
        /// </summary>
        public IntInputWidget(string title, TextBox editor, IFullContext context, IWorkbenchOperations wbOperations, string propertyName, int index, baseForm guiform, Boolean enabled, string min, string max, ToolTip toolTip)
        {
            _title = title;
            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;
            _index = index;
            _guiform = guiform;
            _enabled = enabled;
            _min = min;
            _max = max;
            _toolTip = toolTip;
            _editor.LostFocus += _editor_LostFocus;
            _editor.KeyPress += _editor_KeyPress;
            _editor.TextChanged += _editor_TextChanged;
        }

        void _editor_LostFocus(object sender, EventArgs e)
        {
            // PopulateDataModel ignores its unit flag for integers, so a fixed true is passed.
            PopulateDataModel(true);
        }

        void _editor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter hands focus to the form, which takes it away from the editor and so runs the
            // LostFocus commit. Marking the key handled keeps it out of the text box.
            if (e.KeyChar == '\r')
            {
                _guiform.Focus();
                e.Handled = true;
            }
        }

        void _editor_TextChanged(object sender, EventArgs e)
        {
            // Every change to the text calls ClearGUI with false, including the change PopulateGUI
            // makes when it sets Text.
            _guiform.ClearGUI(false);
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
            // Builds the same key that PopulateGUI uses: property P with index 3 is checked as
            // P[3], and index -1 is checked as P.
            if (_index > -1)
            { return _wbOperations.IsPropertyParameterized(_context, _wbOperations.GetDataReference(), _propertyName + "[" + _index + "]"); }
            else
            { return _wbOperations.IsPropertyParameterized(_context, _wbOperations.GetDataReference(), _propertyName); }
        }

        public void PopulateDataModel(bool SIunits)
        {
            try
            {
                int inp;

                // TryParse rejects blanks, decimals and values outside the int range, such as 3.5
                // or 3000000000, and these become the FormatException reported through
                // FormatError.
                if (!int.TryParse(_editor.Text, out inp))
                { throw new FormatException("Invalid input for " + _title + ". Please check the value and try again"); }

                // Bounds are inclusive: with _min "0" and _max "10", the values 0 and 10 are
                // stored and 12 raises the maximum-limit ArgumentException. A bound string that
                // int.Parse cannot read throws FormatException, which the same handler catches.
                if (_min != null)
                {
                    if (inp < int.Parse(_min))
                    { throw new ArgumentException(_title + " is below the minimum limit. Please check the value and try again"); }
                }

                if (_max != null)
                {
                    if (inp > int.Parse(_max))
                    { throw new ArgumentException(_title + " is greater than the maximum limit. Please check the value and try again"); }
                }

                // Nothing is written unless parsing and both checks passed, because every failure
                // throws before this lock is reached.
                using (_context.ContainerWriteLock(_wbOperations.GetDataReference().Container))
                {
                    // For a list property, the element is replaced in the list returned by
                    // GetProperty and that list is then set back as the whole property value.
                    if (_index > -1)
                    {
                        List<int> tempList = (List<int>)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                        tempList[_index] = inp;
                        _context.Project.SetProperty(_wbOperations.GetDataReference(), _propertyName, tempList);
                    }
                    else
                    {
                        _context.Project.SetProperty(_wbOperations.GetDataReference(), _propertyName, inp);
                    }
                }
            }

            catch (FormatException ex)
            { _guiform.FormatError(ex, _editor); }

            catch (ArgumentException ax)
            { _guiform.ArgumentError(ax, _editor); }
        }

        /// <summary>
        /// Reads the stored value under a read lock and shows it with the "{0:0}" format (42 shows
        /// as 42), then refreshes the tooltip and the enabled state.
        /// </summary>
        public void PopulateGUI(bool SIunits)
        {
            int useVal;
            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                if (_index > -1)
                {
                    List<int> tempList1 = (List<int>)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                    useVal = tempList1[_index];
                }
                else
                {
                    useVal = (int)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                }
            }

            _editor.Text = string.Format("{0:0}", useVal);

            // Exactly one of the four branches matches the null pattern of the bounds; with no
            // bounds the tooltip is set to an empty string.
            if (_toolTip != null)
            {
                if (_min != null && _max != null)
                { _toolTip.SetToolTip(this._editor, _min + " < value < " + _max); }

                if (_min != null && _max == null)
                { _toolTip.SetToolTip(this._editor, "value > " + _min); }

                if (_min == null && _max != null)
                { _toolTip.SetToolTip(this._editor, "value < " + _max); }
                if (_min == null && _max == null)
                { _toolTip.SetToolTip(this._editor, ""); }
            }

            // An editor enabled at construction is disabled again while its property, or its
            // indexed element, is parameterized.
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

        /// <summary>
        /// Integer inputs have no results and no unit-dependent text, so these three members do
        /// nothing.
        /// </summary>
        public void PopulateResults(bool SIunits)
        {}

        public void SwitchUnits(bool SIunits)
        {}

        public void ClearResults(bool unitsFlag)
        {}
    }
}
