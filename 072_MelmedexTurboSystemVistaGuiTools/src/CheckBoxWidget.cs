using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    /// <summary>
    /// GUI check box widget
    /// </summary>
    public class CheckBoxWidget : IFormWidget
    {
        /// <summary>
        /// Binds one check box to a bool property, or to one entry of a list of bools when an index
        /// is given.
        /// </summary>
        private CheckBox _editor;
        private IFullContext _context;
        private IWorkbenchOperations _wbOperations;
        private string _propertyName;
        private int _index;

        /// <summary>
        /// CheckBox widget constructor
        /// </summary>
        /// <param name="editor"></param>
        /// <param name="context"></param>
        /// <param name="wbOperations"></param>
        /// <param name="propertyName"></param>
        public CheckBoxWidget(CheckBox editor, IFullContext context, IWorkbenchOperations wbOperations, string propertyName)
        {
            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;
            // -1 marks the property as a single bool rather than a list entry.
            _index = -1;

            // Changes are saved on leaving the control, not on each click.
            _editor.LostFocus += _editor_LostFocus;
        }

        /// <summary>
        /// CheckBox widget constructor for an entry in a list of bools
        /// </summary>
        /// <param name="editor"></param>
        /// <param name="context"></param>
        /// <param name="wbOperations"></param>
        /// <param name="propertyName"></param>
        /// <param name="index"></param>
        public CheckBoxWidget(CheckBox editor, IFullContext context, IWorkbenchOperations wbOperations, string propertyName, int index)
        {
            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _propertyName = propertyName;
            _index = index;

            _editor.LostFocus += _editor_LostFocus;
        }

        private void _editor_LostFocus(object sender, EventArgs e)
        {
            // Always passes true; the units flag is ignored by this widget.
            PopulateDataModel(true);
        }

        /// <summary>
        /// Remove the events attached to all the controls on the GUI
        /// </summary>
        public void RemoveEvents()
        {
            _editor.LostFocus -= _editor_LostFocus;
        }


        /// <summary>
        /// Return the DataReference of the control
        /// </summary>
        public DataReference DesignPoint
        {
            // Always null, so this widget is never returned by the design-point lookup on the
            // form.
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
            // Check boxes are never treated as parameterized, so the form always saves them.
            return false;
        }

        /// <summary>
        /// Push the data from the widget to the datamodel
        /// </summary>
        public void PopulateDataModel(bool SIunits)
        {
            bool value = _editor.Checked;
            // The whole read-modify-write of a list entry happens under one write lock so no other
            // writer changes the list in between.
            using (_context.ContainerWriteLock(_wbOperations.GetDataReference().Container))
            {
                if (_index > -1)
                {
                    // The list must already hold at least index+1 entries, otherwise the
                    // assignment throws.
                    List<bool> arr = (List<bool>)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                    arr[_index] = value;
                    // The list is written back through SetProperty so the project sees the change
                    // rather than relying on in-place mutation.
                    _context.Project.SetProperty(_wbOperations.GetDataReference(), _propertyName, arr);
                }
                else
                    _context.Project.SetProperty(_wbOperations.GetDataReference(), _propertyName, value);
            }
        }

        /// <summary>
        /// Push the data from the datamodel to the widget
        /// </summary>
        public void PopulateGUI(bool SIunits)
        {
            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                if (_index > -1)
                {
                    List<bool> arr = (List<bool>)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
                    // Throws if the stored list is shorter than index+1.
                    _editor.Checked = arr[_index];
                }
                else
                    _editor.Checked = (bool)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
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
