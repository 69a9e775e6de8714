using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    /// <summary>
    /// GUI widget for double input values
    /// </summary>
    public class DoubleInputWidget : IFormWidget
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
        /// Index = -1 implies _propertyName is expected to be a double, otherwise it is a list of doubles indexed by _index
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
        /// Constructor for a DoublePropertyWidget.
        /// </summary>
        /// <param name="editor">TextBox control displaying the value of the Property</param>
        /// <param name="context">Fullcontext of the analysis system to which the systems flyout widget belongs.</param>
        /// <param name="propertyName">The name of the Property on the datamodel in which the value of 'control' has to be stored.</param>
        /// <param name="format">Format string for when a value is saved on the control.</param>
        public DoubleInputWidget(string title, TextBox editor, IFullContext context, IWorkbenchOperations wbOperations, string propertyName, string format, baseForm guiform, bool enabled, string min, string max, ToolTip toolTip)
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
        /// This constructor is used when the input editor contains a ListOf data type. It is expected that the datamodel object is a list of double and an index is passed based on which 
        /// the data model is updated
        /// </summary>
        /// <param name="editor"></param>
        /// <param name="context"></param>
        /// <param name="wbOperations"></param>
        /// <param name="propertyName"></param>
        /// <param name="index"></param>
        /// <param name="format"></param>
        public DoubleInputWidget(string title, TextBox editor, IFullContext context, IWorkbenchOperations wbOperations, string propertyName, int index, string format, baseForm guiform, bool enabled, string min, string max, ToolTip toolTip)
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
            // Enter moves focus to the form, which fires LostFocus and therefore saves the value;
            // marking it handled stops the key reaching the box.
            if (e.KeyChar == (int)Keys.Enter)
            {
                _guiform.Focus();
                e.Handled = true;
            }
        }

        private void _editor_TextChanged(object sender, EventArgs e)
        {
            // Any edit clears the form's displayed state, since earlier output no longer matches
            // the inputs.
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
            // List entries are looked up by a name of the form "property[index]", e.g.
            // "Speeds[2]".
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
                double _value;

                // The user's text is parsed in the current culture, while the limits below are
                // always parsed as en-US, so a comma-decimal culture reads "1,5" as 1.5 but a
                // limit must be written "1.5".
                if (!double.TryParse(_editor.Text, System.Globalization.NumberStyles.Float, null, out _value))
                {
                    //Type invalid exception
                    throw new System.FormatException("Invalid input for " + _title + ". Please check the value and try again");
                }

                double minVal;
                // A null limit means no bound on that side; a non-null limit that is not valid
                // en-US text throws FormatException, reported like bad input.
                if (_min != null)
                {
                    minVal = double.Parse(_min, new System.Globalization.CultureInfo("en-US"));
                    // Limits are inclusive: with min "0" and max "10", both 0 and 10 are accepted
                    // and only values outside are rejected.
                    if (_value < minVal)
                    {
                        //Type invalid exception
                        throw new System.ArgumentException(_title + " is below the minimum limit. Please check the value and try again");
                    }
                }
                double maxVal;
                if (_max != null)
                {
                    maxVal = double.Parse(_max, new System.Globalization.CultureInfo("en-US"));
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
                        List<double> propVal = (List<double>)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                        // The list must already hold at least index+1 entries; the write is not a
                        // resize.
                        propVal[_index] = _value;
                        _context.Project.SetProperty(_wbOperations.GetDataReference(), _propertyName, propVal);
                    }
                    else
                        _context.Project.SetProperty(_wbOperations.GetDataReference(), _propertyName, _value);
                }
            }
            catch (System.FormatException fEx)
            {
                // Errors are handed to the form along with the box so it can report them; the data
                // model keeps its previous value.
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
            double value;

            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                if (_index > -1){
                    // Throws if the stored list is shorter than index+1.
                    List<double> arr = (List<double>)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                    value = arr[_index];    
                }
                else
                    value = (double)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
            }
            // The format must be a composite string such as "{0:F3}", otherwise the text shows the
            // format unchanged.
            _editor.Text = string.Format(_format, value);

            // The tooltip uses strict signs although the check above accepts values equal to a
            // limit.
            if (_min != null && _max != null)
            {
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
                // Clearing the tooltip here removes any limits text left from an earlier call.
                _toolTip.SetToolTip(_editor, "");
            }

            // A widget created disabled stays disabled; an enabled one is locked only while its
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
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void SwitchUnits(bool isSIUnits)
        {
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void ClearResults(bool unitsFlag)
        {
        }
    }
}
