using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    /// <summary>
    /// GUI widget for float input values
    /// </summary>
    public class FloatInputWidget : IFormWidget
    {
        //Title of the variable
        string _title;

        //Text control for the GUI widget
        TextBox _editor;

        //Fullcontext of analysis system to which this controller widget belongs to
        IFullContext _context;

        //Instance of the helper class with wrappers for common ANSYSWB API calls
        IWorkbenchOperations _wbOperations;

        //Property name in the data model
        string _propertyName;

        /// <summary>
        /// _index = -1 implies _propertyName is expected to be a float, otherwise it is a list of floats indexed by _index
        /// </summary>
        int _index;

        /// <summary>
        /// Format string for textbox of widget
        /// </summary>
        string _format;

        /// <summary>
        /// Form widget is attached to
        /// </summary>
        baseForm _guiform;

        /// <summary>
        /// By default widget is enabled. However, for ContainerProperties, it should be disabled.
        /// </summary>
        bool _enabled;

        /// <summary>
        /// Minimum limit of the value
        /// </summary>
        string _min;

        /// <summary>
        /// Maximum limit of the value
        /// </summary>
        string _max;

        /// <summary>
        /// Tooltip to display the limits
        /// </summary>
        ToolTip _toolTip;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="title"></param>
        /// <param name="editor"></param>
        /// <param name="context"></param>
        /// <param name="wbOperations"></param>
        /// <param name="propertyName"></param>
        /// <param name="format"></param>
        /// <param name="guiform"></param>
        /// <param name="enabled"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public FloatInputWidget(string title, TextBox editor, IFullContext context, IWorkbenchOperations wbOperations, string propertyName, string format, baseForm guiform, bool enabled, string min, string max, ToolTip toolTip)
        {
            _title = title;
            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;
            _index = -1;
            _format = format;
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
        /// Constructor
        /// </summary>
        /// <param name="title"></param>
        /// <param name="editor"></param>
        /// <param name="context"></param>
        /// <param name="wbOperations"></param>
        /// <param name="propertyName"></param>
        /// <param name="index"></param>
        /// <param name="format"></param>
        /// <param name="guiform"></param>
        /// <param name="enabled"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public FloatInputWidget(string title, TextBox editor, IFullContext context, IWorkbenchOperations wbOperations, string propertyName, int index, string format, baseForm guiform, bool enabled, string min, string max, ToolTip toolTip)
        {
            _title = title;
            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;
            _index = index;
            _format = format;
            _guiform = guiform;
            _enabled = enabled;
            _min = min;
            _max = max;
            _toolTip = toolTip;

            _editor.LostFocus += _editor_LostFocus;
            _editor.KeyPress += _editor_KeyPress;
            _editor.TextChanged += _editor_TextChanged;

        }

        private void _editor_LostFocus(object sender, EventArgs e)
        {
            PopulateDataModel(true);
        }

        private void _editor_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (int)Keys.Enter)
            {
                _guiform.Focus();
                e.Handled = true;
            }
        }

        private void _editor_TextChanged(object sender, EventArgs e)
        {
            _guiform.ClearGUI(false);
        }

        /// <summary>
        /// Remove the events attached to all the controls on the GUI
        /// </summary>
        public void RemoveEvents()
        {
            _editor.LostFocus -= _editor_LostFocus;
            _editor.KeyPress -= _editor_KeyPress;
            _editor.TextChanged -= _editor_TextChanged;
        }

        /// <summary>
        /// Return the DataReference of the control
        /// </summary>
        public DataReference DesignPoint
        {
            get { return null; }
        }

        /// <summary>
        /// Return the property name of the control widget
        /// </summary>
        public string PropertyName
        {
            get { return _propertyName; }
        }

        /// <summary>
        /// Return the index
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        /// <summary>
        /// Return the widgets control
        /// </summary>
        public Control Ctrl
        {
            get
            {
                return _editor;
            }
        }

        /// <summary>
        /// Determine if the editor is parametric or not
        /// </summary>
        public bool Parameterized()
        {
            if (_index > -1)
                return _wbOperations.IsPropertyParameterized(_context, _wbOperations.GetDataReference(), _propertyName + "[" + _index.ToString() + "]");
            else
                return _wbOperations.IsPropertyParameterized(_context, _wbOperations.GetDataReference(), _propertyName);
        }

        /// <summary>
        /// Push the data from the widget to the datamodel
        /// </summary>
        public void PopulateDataModel(bool SIunits)
        {
            try
            {
                float _value;

                // The user's text is parsed in the current culture, while the limits below are
                // parsed as en-US; a value beyond float range does not parse and is reported as
                // bad input.
                if (!float.TryParse(_editor.Text, System.Globalization.NumberStyles.Float, null, out _value))
                {
                    //Type invalid exception
                    throw new System.FormatException("Invalid input for " + _title + ". Please check the value and try again");
                }

                float minVal;
                if (_min != null)
                {
                    // A null limit means no bound on that side; malformed limit text throws
                    // FormatException and is reported as bad input.
                    minVal = float.Parse(_min, new System.Globalization.CultureInfo("en-US"));
                    // Limits are inclusive: with min "0" and max "10", both 0 and 10 are saved.
                    if (_value < minVal)
                    {
                        //Type invalid exception
                        throw new System.ArgumentException(_title + " is below the minimum limit. Please check the value and try again");
                    }
                }
                float maxVal;
                if (_max != null)
                {
                    maxVal = float.Parse(_max, new System.Globalization.CultureInfo("en-US"));
                    if (_value > maxVal)
                    {
                        //Type invalid exception
                        throw new System.ArgumentException(_title + " is greater than the maximum limit. Please check the value and try again");
                    }
                }

                // Nothing is written unless parsing and both limit checks pass.
                using (_context.ContainerWriteLock(_wbOperations.GetDataReference().Container))
                {
                    if (_index > -1)
                    {
                        // The stored property must be a List<float>; a list of doubles fails this
                        // cast.
                        List<float> propVal = (List<float>)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                        propVal[_index] = _value;
                        _context.Project.SetProperty(_wbOperations.GetDataReference(), _propertyName, propVal);
                    }
                    else
                        _context.Project.SetProperty(_wbOperations.GetDataReference(), _propertyName, _value);
                }
            }
            catch (FormatException fEx)
            {
                // Errors are reported through the form with the offending box; the data model
                // keeps its old value.
                _guiform.FormatError(fEx, _editor);
            }
            catch (System.ArgumentException argEx)
            {
                _guiform.ArgumentError(argEx, _editor);
            }
        }

        /// <summary>
        /// Push the data from the datamodel to the widget
        /// </summary>
        public void PopulateGUI(bool SIunits)
        {
            float value;

            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                if (_index > -1)
                {
                    List<float> arr = (List<float>)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                    value = arr[_index];
                }
                else
                    value = (float)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
            }

            // The format must be a composite string such as "{0:F2}".
            _editor.Text = string.Format(_format, value);

            if (_min != null && _max != null)
            {
                // The tooltip uses strict signs although equal values are accepted.
                _toolTip.SetToolTip(_editor, _min + " < value < " + _max);
            }
            if (_min != null && _max == null)
            {
                _toolTip.SetToolTip(_editor, "value > " + _min);
            }
            if (_min == null && _max != null)
            {
                _toolTip.SetToolTip(_editor, "value < " + _max);
            }
            if (_min == null && _max == null)
            {
                _toolTip.SetToolTip(_editor, "");
            }

            // A widget created disabled always stays disabled; otherwise it is locked while its
            // property is parameterized.
            if (_enabled)
            {
                if (_index > -1)
                    _editor.Enabled = !_wbOperations.IsPropertyParameterized(_context, _wbOperations.GetDataReference(), _propertyName + "[" + _index.ToString() + "]");
                else
                    _editor.Enabled = !_wbOperations.IsPropertyParameterized(_context, _wbOperations.GetDataReference(), _propertyName);
            }
            else
            {
                _editor.Enabled = false;
            }
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void PopulateResults(bool SIunits)
        {
            return;
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void SwitchUnits(bool isSIUnits)
        {
            return;
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void ClearResults(bool unitsFlag)
        {
            return;
        }

    }
}
