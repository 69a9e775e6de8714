using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    /// <summary>
    /// GUI Widget for displaying float result values on form
    /// </summary>
    public class FloatResultWidget : IFormWidget
    {
        //Label control of the result window
        Label _editor;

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
        /// Format string for the label of widget
        /// </summary>
        string _format;

        /// <summary>
        /// Minimum limit: a value or the name of a property holding it
        /// </summary>
        string _min;

        /// <summary>
        /// Maximum limit: a value or the name of a property holding it
        /// </summary>
        string _max;

        //Tooltip to display the limits
        ToolTip _toolTip;


        /// <summary>
        /// Constructor for a FloatResultWidget.
        /// </summary>
        /// <param name="editor"></param>
        /// <param name="context"></param>
        /// <param name="wbOperations"></param>
        /// <param name="propertyName"></param>
        /// <param name="format"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="toolTip"></param>
        public FloatResultWidget(Label editor, IFullContext context, IWorkbenchOperations wbOperations, string propertyName, string format, string min, string max, ToolTip toolTip)
        {
            // Result widgets hook no events, so the form's bulk calls are the only way they
            // update.
            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;
            _format = format;
            _index = -1;
            _min = min;
            _max = max;
            _toolTip = toolTip;
        }

        /// <summary>
        /// Constructor for a FloatResultWidget with an index - for setting GUI from a list of values.
        /// </summary>
        /// <param name="editor"></param>
        /// <param name="context"></param>
        /// <param name="wbOperations"></param>
        /// <param name="propertyName"></param>
        /// <param name="index"></param>
        /// <param name="format"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="toolTip"></param>
        public FloatResultWidget(Label editor, IFullContext context, IWorkbenchOperations wbOperations, string propertyName, int index, string format, string min, string max, ToolTip toolTip)
        {
            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;
            _index = index;
            _format = format;
            _min = min;
            _max = max;
            _toolTip = toolTip;
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void RemoveEvents()
        {
            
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
            // List entries are looked up as "property[index]"; a true result makes the form skip
            // this widget when saving, which does nothing here anyway.
            if (_index > -1)
                return _wbOperations.IsPropertyParameterized(_context, _wbOperations.GetDataReference(), _propertyName + "[" + _index.ToString() + "]");
            else
                return _wbOperations.IsPropertyParameterized(_context, _wbOperations.GetDataReference(), _propertyName);
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void PopulateDataModel(bool SIunits)
        {
            
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void PopulateGUI(bool SIunits)
        {
        }

        /// <summary>
        /// The results are within/above/below limits or no limits were set, color the Label in Result window accordingly
        /// </summary>
        /// <param name="SIunits"></param>
        public void PopulateResults(bool SIunits)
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
            // The text is refreshed on every call, but the colours below are only ever set, never
            // reset, while limits exist.
            _editor.Text = string.Format(_format, value);

            //Color the fonts of Label if limits are set
            float minLimit;
            float maxLimit;
            string minlimit;
            string maxlimit;
            // Limits may be numbers or property names; e.g. min "0.5" is used as is, min "MaxTemp"
            // is read from the project.
            if (_min != null && _max != null)
            {
                GetLimit(_min, out minlimit, out minLimit);
                GetLimit(_max, out maxlimit, out maxLimit);
                _toolTip.SetToolTip(_editor, minlimit + " < value < " + maxlimit);
                // The red highlight is never cleared here, so a value coming back within limits
                // stays red until ClearResults runs with false.
                if (value < minLimit || value > maxLimit)
                {
                    _editor.ForeColor = Color.White;
                    _editor.BackColor = Color.Red;
                }
            }
            if (_min != null && _max == null)
            {
                GetLimit(_min, out minlimit, out minLimit);
                _toolTip.SetToolTip(_editor, "value > " + minlimit);
                if (value < minLimit)
                {
                    _editor.ForeColor = Color.White;
                    _editor.BackColor = Color.Red;
                }
            }
            if (_min == null && _max != null)
            {
                GetLimit(_max, out maxlimit, out maxLimit);
                _toolTip.SetToolTip(_editor, "value < " + maxlimit);
                if (value > maxLimit)
                {
                    _editor.ForeColor = Color.White;
                    _editor.BackColor = Color.Red;
                }
            }
            // Only when no limits are set are the default colours restored on every call.
            if (_min == null && _max == null)
            {
                _toolTip.SetToolTip(_editor, "");
                _editor.ForeColor = Color.Black;
                _editor.BackColor = Color.Transparent;
            }
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        /// <param name="SIunits"></param>
        public void SwitchUnits(bool SIunits)
        {
            
        }

        /// <summary>
        /// Clear the results when gui is cleared: not units switch
        /// </summary>
        /// <param name="unitsFlag"></param>
        public void ClearResults(bool unitsFlag)
        {
            // During a units switch the shown result and its highlight are kept; otherwise text
            // and colours are reset.
            if (!unitsFlag)
            {
                _editor.Text = "";
                _editor.ForeColor = Color.Black;
                _editor.BackColor = Color.Transparent;
            }
        }

        /// <summary>
        /// If the limit is passed as a property on the widget user interface, read the value and pass it, otherwize convert the value to string
        /// </summary>
        /// <param name="_limit"></param>
        /// <param name="limit"></param>
        /// <param name="limitVal"></param>
        private void GetLimit(string _limit, out string limit, out float limitVal)
        {
            // Text that parses as an en-US number is taken as a literal limit and shown unchanged
            // in the tooltip.
            if(float.TryParse(_limit, System.Globalization.NumberStyles.Float, new System.Globalization.CultureInfo("en-US"), out limitVal))
            {
                limit = _limit;
            }
            else
            {
                // Any other text is treated as a property name; the property must hold a float or
                // the cast throws.
                using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
                {
                    limitVal = (float)_context.Project.GetProperty(_wbOperations.GetDataReference(), _limit);
                }
                // A limit read from a property is shown with the widget's own format so the
                // tooltip matches the result text.
                limit = string.Format(_format, limitVal);
            }
        }
    }
}
