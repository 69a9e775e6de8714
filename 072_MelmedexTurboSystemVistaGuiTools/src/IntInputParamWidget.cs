using System;
using System.Windows.Forms;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    /// <summary>
    /// IFormWidget for an integer inputParameter edit box
    /// </summary>
    public class IntInputParamWidget : IFormWidget
    {
        // The Title of the property
        private string _title;

        // the text box control
        private TextBox _editor;

        // cached objects
        private IFullContext _context;
        private IWorkbenchOperations _wbOperations;
        private DataReference _parameter;
        private DataReference _designPoint;

        // parent form that will be cleared after value is changed
        private baseForm _guiform;

        // min and max keys
        private string _min;
        private string _max;

        // tool tip object
        private ToolTip _toolTip;

        /// <summary>
        /// Create an IntInputParamWidget for a given editor object
        /// </summary>
        
        public IntInputParamWidget(string title, TextBox editor, IFullContext context, IWorkbenchOperations wbOperations,
            DataReference parameter, DataReference designPoint, baseForm guiform, string min, string max, ToolTip toolTip)
        {
            _title = title;
            _editor = editor;

            _context = context;
            _wbOperations = wbOperations;
            _parameter = parameter;
            _designPoint = designPoint;

            _guiform = guiform;

            _min = min;
            _max = max;

            _toolTip = toolTip;

            // The handlers added here are removed in RemoveEvents.
            _editor.LostFocus += new EventHandler(_editor_LostFocus);
            _editor.KeyPress += new KeyPressEventHandler(_editor_KeyPress);
            _editor.TextChanged += new EventHandler(_editor_TextChanged);
        }

        private void _editor_LostFocus(object sender, EventArgs e)
        {
            // Focus loss is the only trigger for writing the value. Pressing Enter leads here by
            // moving focus away.
            PopulateDataModel(true);
        }

        private void _editor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus to the parent form, which fires LostFocus and commits the value.
            // Marking it handled stops the key from being processed further by the box.
            if (e.KeyChar == '\r')
            {
                _guiform.Focus();
                e.Handled = true;
            }
        }

        private void _editor_TextChanged(object sender, EventArgs e)
        {
            // Any edit clears results shown on the form, since they no longer match the input
            // being typed.
            _guiform.ClearGUI(false);
        }

        /// <summary>
        /// Used to remove the event assignments. Should always be called when this widget is being disposed.
        /// Calls were added here because the controls were not getting garbage collected when the panel containing them was.
        /// </summary>
        public void RemoveEvents()
        {
            // Removal works with new delegates because delegates with the same target and method
            // compare equal.
            _editor.LostFocus -= new EventHandler(_editor_LostFocus);
            _editor.KeyPress -= new KeyPressEventHandler(_editor_KeyPress);
            _editor.TextChanged -= new EventHandler(_editor_TextChanged);
        }

        #region IFormWidget Members

        /// <summary>
        /// Cheeky, allows the form to check if the widget used the given design point
        /// </summary>
        public DataReference DesignPoint
        {
            // The form uses this to find widgets bound to a given design point.
            get { return _designPoint; }
        }

        /// <summary>
        /// Property not used
        /// </summary>
        public string PropertyName
        {
            get { return null; }
        }

        /// <summary>
        /// Index not supported
        /// </summary>
        public int Index
        {
            get
            {
                return -1;
            }
            set
            {
                // ignore
            }
        }

        /// <summary>
        /// returns the control the widget is handling.
        /// </summary>
        public Control Ctrl
        {
            get { return _editor; }
        }

        /// <summary>
        /// returns if the control has been parameterized
        /// </summary>
        /// <returns></returns>
        public bool Parameterized()
        {
            return false;
        }

        /// <summary>
        /// Called to populate the data model with the value from the GUI object
        /// </summary>
        /// <param name="SIunits">Flag to indicate whether the data is in SI or CU</param>
        public void PopulateDataModel(bool SIunits)
        {
            try {
                // check if input string is valid
                int resultInt;
                // Empty, non-numeric and out-of-int-range text all fail here and are reported as
                // format errors.
                if (!int.TryParse(_editor.Text, out resultInt))
                {
                    throw new FormatException("Invalid input for " + _title + ". Please check the value and try again");
                }

                // check if value is below minimum
                if (_min != null)
                {
                    // Limits are held as strings and parsed on every commit. A null limit means no
                    // bound on that side.
                    int min = int.Parse(_min);
                    // The bounds are inclusive, so a value equal to min or max is accepted.
                    if (resultInt < min)
                    {
                        throw new ArgumentException(_title + " is below the minimum limit. Please check the value and try again");
                    }
                }

                // check if value is above maximum
                if (_max != null)
                {
                    int max = int.Parse(_max);
                    if (resultInt > max)
                    {
                        throw new ArgumentException(_title + " is greater than the maximum limit. Please check the value and try again");
                    }
                }

                // The parsed value is written back in canonical form. For example, " 007" is
                // stored as "7".
                _wbOperations.SetParameterInDesignPoint(_context, _designPoint, _parameter, resultInt.ToString());
            }
            catch (FormatException ex)
            {
                _guiform.FormatError(ex, _editor);
            }
            catch (ArgumentException aex)
            {
                _guiform.ArgumentError(aex, _editor);
            }
        }

        /// <summary>
        /// Called to populate the GUI control with the value from the data model
        /// </summary>
        /// <param name="SIunits">Flag to indicate whether the data is in SI or CU</param>
        public void PopulateGUI(bool SIunits)
        {
            // The unit flag is ignored because integer parameters are treated as unitless here.
            int value = Convert.ToInt32(_wbOperations.GetParameterValue(_context, _designPoint, _parameter));
            _editor.Text = String.Format("{0:0}", value);

            // The tooltip shows the configured limits. With neither limit set, any earlier tooltip
            // text is cleared.
            if (_toolTip != null)
            {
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
                    _toolTip.SetToolTip(_editor, "");
                }
            }
        }

        /// <summary>
        /// Called to populate the GUI control with the results value from the data model
        /// </summary>
        /// <param name="SIunits">Flag to indicate whether the data is in SI or CU</param>
        public void PopulateResults(bool SIunits)
        {
            // ignore
        }

        /// <summary>
        /// Called to switch the GUI between SI and CU
        /// </summary>
        /// <param name="SIunits">Flag to indicate whether the data is in SI or CU</param>
        public void SwitchUnits(bool SIunits)
        {
            // ignore
        }

        /// <summary>
        /// Called to clear the results in the GUI
        /// </summary>
        /// <param name="unitsFlag">Flag to indicate whether the data is in SI or CU</param>
        public void ClearResults(bool unitsFlag)
        {
            // ignore
        }

        #endregion
    }
}
