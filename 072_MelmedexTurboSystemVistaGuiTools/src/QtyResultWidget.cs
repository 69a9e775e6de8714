/*
 * Shows a computed Quantity property of the workbench's current data reference in a read-only
 * Label, either the whole property or, when an index of 0 or more is set, one element of a
 * List<Quantity>. PopulateResults reads the value under a read lock, formats it in the SI or
 * imperial unit and sets a range tooltip; it paints the label white on red when the value lies
 * outside the bounds. SwitchUnits reformats only a label that already has text and refreshes the
 * tooltip without touching the colours. ClearResults empties the label and restores black on
 * transparent unless its flag is true. No events are attached, so RemoveEvents has nothing to
 * detach.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaGuiTools;
using Melmedex.Core.Units;
using System.Drawing;
using Melmedex.Core.DataModel;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    public class QtyResultWidget : IFormWidget
    {
        private Label _editor;
        private IFullContext _context;
        private IWorkbenchOperations _wbOperations;
        private string _propertyName;
        /// <summary>
        /// -1 reads the scalar property; a value above -1 picks an element of a
        /// List&lt;Quantity&gt; and forms the key Name[index] used by Parameterized.
        /// </summary>
        private int _index;
        private string _siUnit;
        private string _imperialUnit;
        private string _siFormat;
        private string _imperialFormat;
        /// <summary>
        /// Bounds as Quantity strings; null leaves that side unchecked. They drive both the tooltip
        /// text and the out-of-range highlight.
        /// </summary>
        private string _min;
        private string _max;
        /// <summary>
        /// PopulateResults and SwitchUnits call SetToolTip on this directly, so callers are
        /// expected to pass a tooltip.
        /// </summary>
        private ToolTip _toolTip;

        /// <summary>
        /// Scalar form, with index -1; unlike the input widgets, it keeps no title, form or enabled
        /// flag.
        /// </summary>
        public QtyResultWidget(Label editor, IFullContext context, IWorkbenchOperations wbOperations, string propertyName, string siUnit, string imperialUnit, string siFormat, string imperialFormat, string min, string max, ToolTip toolTip)
        {
            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;
            _index = -1;

            _siUnit = siUnit;
            _imperialUnit = imperialUnit;
            _siFormat = siFormat;
            _imperialFormat = imperialFormat;
            _min = min;
            _max = max;
            _toolTip = toolTip;
        }

        public QtyResultWidget(Label editor, IFullContext context, IWorkbenchOperations wbOperations, string propertyName, int index, string siUnit, string imperialUnit, string siFormat, string imperialFormat, string min, string max, ToolTip toolTip)
        {
            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;
            _index = index;

            _siUnit = siUnit;
            _imperialUnit = imperialUnit;
            _siFormat = siFormat;
            _imperialFormat = imperialFormat;
            _min = min;
            _max = max;
            _toolTip = toolTip;
        }

        public void RemoveEvents()
        {}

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
            if (_index > -1)
            { return _wbOperations.IsPropertyParameterized(_context, _wbOperations.GetDataReference(), _propertyName + "[" + _index + "]"); }
            else
            { return _wbOperations.IsPropertyParameterized(_context, _wbOperations.GetDataReference(), _propertyName); }
        }

        /// <summary>
        /// Results are never written back, and PopulateGUI leaves the label alone; PopulateResults
        /// is the display entry point.
        /// </summary>
        public void PopulateDataModel(bool SIunits)
        {}

        public void PopulateGUI(bool SIunits)
        {}

        public void PopulateResults(bool SIunits)
        {
            string useUnits, useFormat;
            Quantity qVal;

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

            // qVal is assigned in both branches inside the lock, so it can be reused for the range
            // test after the lock is released.
            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                if (_index > -1)
                {
                    List<Quantity> tempList1 = (List<Quantity>)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                    qVal = tempList1[_index];
                    _editor.Text = string.Format(useFormat, qVal.GetConvertedValue(useUnits));
                }

                else
                {
                    qVal = (Quantity)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                    _editor.Text = string.Format(useFormat, qVal.GetConvertedValue(useUnits));
                }

            }

            // The range test uses the same converted value that was displayed; for example, 105
            // against bounds 0 and 100 in the same unit paints the label red.
            double val = qVal.GetConvertedValue(useUnits);

            // Bounds are inclusive: only values strictly below the minimum or above the maximum
            // are highlighted. Colours are set here only when the value is out of range; black on
            // transparent is restored by ClearResults or by the no-bounds branch.
            if (_min != null && _max != null)
            {
                Quantity qMin = new Quantity(_min);
                Quantity qMax = new Quantity(_max);
                _toolTip.SetToolTip(this._editor, string.Format(useFormat, qMin.GetConvertedValue(useUnits)) + " < value < " + string.Format(useFormat, qMax.GetConvertedValue(useUnits)));

                if (val < qMin.GetConvertedValue(useUnits) || val > qMax.GetConvertedValue(useUnits))
                {
                    _editor.ForeColor = Color.White;
                    _editor.BackColor = Color.Red;
                }
            }

            if (_min != null && _max == null)
            {
                Quantity qMin = new Quantity(_min);
                _toolTip.SetToolTip(this._editor, "value > " + string.Format(useFormat, qMin.GetConvertedValue(useUnits)));

                if (val < qMin.GetConvertedValue(useUnits))
                {
                    _editor.ForeColor = Color.White;
                    _editor.BackColor = Color.Red;
                }
            }

            if (_min == null && _max != null)
            {
                Quantity qMax = new Quantity(_max);
                _toolTip.SetToolTip(this._editor, "value < " + string.Format(useFormat, qMax.GetConvertedValue(useUnits)));

                if (val > qMax.GetConvertedValue(useUnits))
                {
                    _editor.ForeColor = Color.White;
                    _editor.BackColor = Color.Red;
                }
            }

            // With no bounds, the label is always restored to black on transparent and its tooltip
            // is cleared.
            if (_min == null && _max == null)
            {
                _toolTip.SetToolTip(this._editor, "");
                _editor.ForeColor = Color.Black;
                _editor.BackColor = Color.Transparent;
            }
        }

        /// <summary>
        /// Reconverts the stored value into the newly chosen unit without re-testing the range, so
        /// any red highlight from PopulateResults stays as it was.
        /// </summary>
        public void SwitchUnits(bool SIunits)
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

            // An empty label means the results were cleared, so it stays empty instead of being
            // refilled from the data model.
            if (!this._editor.Text.Equals(""))
            {
                using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
                {
                    if (_index > -1)
                    {
                        List<Quantity> tempList1 = (List<Quantity>)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                        _editor.Text = string.Format(useFormat, tempList1[_index].GetConvertedValue(useUnits));
                    }

                    else
                    {
                        Quantity qVal = (Quantity)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                        _editor.Text = string.Format(useFormat, qVal.GetConvertedValue(useUnits));
                    }

                }
            }

            // The tooltip is refreshed even when the label is empty, so the bounds follow the unit
            // switch.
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
            {
                _toolTip.SetToolTip(this._editor, "");
            }

        }

        public void ClearResults(bool unitsFlag)
        {
            // A true flag leaves text and colours untouched; a false flag blanks the label and
            // removes any out-of-range highlight.
            if (!unitsFlag)
            {
                _editor.Text = "";
                _editor.ForeColor = Color.Black;
                _editor.BackColor = Color.Transparent;
            }
        }
    }
}
