using System;
using System.Windows.Forms;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    /// <summary>
    /// GUI Widget for drop down property
    /// </summary>
    public class DropDownWidget : IFormWidget
    {
        //Combobox control for the GUI widget
        ComboBox _editor;

        //Fullcontext of analysis system to which this controller widget belongs to
        IFullContext _context;

        //Instance of the helper class with wrappers for common ANSYSWB API calls
        IWorkbenchOperations _wbOperations;

        //Property name in the data model
        string _propertyName;

        //Type of the enum to be added to drop-down
        Type _enumType;

        /// <summary>
        /// Constructor for a DropDownWidget.
        /// </summary>
        /// <param name="editor">ComboBox control showing the value of the source property</param>
        /// <param name="context">Fullcontext of the analysis system to which the systems flyout widget belongs.</param>
        /// <param name="enumType">Type of the enum whose values are shown in the drop-down.</param>
        /// <param name="propertyName">The name of the Property on the datamodel in which the value of 'control' has to be stored.</param>
        public DropDownWidget(ComboBox editor, IFullContext context, IWorkbenchOperations wbOperations, Type enumType, string propertyName)
        {
            // Drop-down entries are expected to be in enum value order, because the selected index
            // is converted straight to the enum value.
            _editor = editor;
            _context = context;
            _wbOperations = wbOperations;
            _enumType = enumType;
            _propertyName = propertyName;

            _editor.LostFocus += _editor_PopulateData;
            // Saves both on selection change and on leaving the box, so one change can write the
            // same value twice.
            _editor.SelectedIndexChanged += _editor_PopulateData;
        }

        private void _editor_PopulateData(object sender, EventArgs e)
        {
            PopulateDataModel(true);
        }

        /// <summary>
        /// Remove the events attached to all the controls on the GUI
        /// </summary>
        public void RemoveEvents()
        {
            _editor.LostFocus -= _editor_PopulateData;
            _editor.SelectedIndexChanged -= _editor_PopulateData;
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
            // Always -1 and the setter ignores writes; this widget binds only whole properties.
            get { return -1; }
            set { }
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
            return false;
        }

        /// <summary>
        /// Push the data from the widget to the datamodel
        /// </summary>
        public void PopulateDataModel(bool SIunits)
        {
            // With nothing selected the index is -1, and nothing is saved.
            if (_editor.SelectedIndex < 0)
                return;
            Enum value = (Enum)Enum.ToObject(_enumType, _editor.SelectedIndex);
            using (_context.ContainerWriteLock(_wbOperations.GetDataReference().Container))
            {
                _context.Project.SetProperty(_wbOperations.GetDataReference(), _propertyName, value);
            }
        }

        /// <summary>
        /// Push the data from the datamodel to the widget
        /// </summary>
        public void PopulateGUI(bool SIunits)
        {
            int value;
            using (_context.ContainerReadLock(_wbOperations.GetDataReference().Container))
            {
                // The stored enum must unbox as int, and its value must be a valid index for the
                // drop-down or the assignment throws.
                value = (int)_context.Project.GetProperty(_wbOperations.GetDataReference(), _propertyName);
            }
            // Setting the index raises SelectedIndexChanged, which writes the value straight back
            // to the data model.
            _editor.SelectedIndex = value;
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
