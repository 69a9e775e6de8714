using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Gui;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities.Table;
using static Melmedex.EngineeringData.Core.Util;
using Standard = Melmedex.Core.Commands.Standard;
using EDLocale = Melmedex.EngineeringData.Gui.Locale;
using Addin = Melmedex.EngineeringData.DataModel.Addin;

namespace Melmedex.EngineeringData.GUI.Models
{
    /// <summary>
    /// Model for field variable table
    /// </summary>
    internal class FieldVariableTableModel : TableModel
    {
        #region Members

        public const string EdFieldVariableTableModelName = "Field variables for Engineering Data";

        /// <summary>
        /// Function returning the provider for a given row and column
        /// </summary>
        private readonly Func<int, int, FieldVariableDataProvider> _cellProvider;

        /// <summary>
        /// Cache of the providers created per row and property
        /// </summary>
        private readonly Dictionary<KeyValuePair<int, FieldVariableProperties>, FieldVariableDataProvider> _cellProviderCache;

        /// <summary>
        /// Field variables of the observed entity, keyed by name
        /// </summary>
        private Dictionary<string, FieldVariableDataObject> _fieldDictionary;

        /// <summary>
        /// Names of the field variables shown in the table
        /// </summary>
        private string[] _names;

        /// <summary>
        /// Data reference of entity to be observed
        /// </summary>
        private DataReference _scope;

        #endregion

        #region Accessors

        /// <summary>
        /// Workspace in which this model is constructed
        /// </summary>
        public Workspace Workspace { get; set; }

        /// <summary>
        /// Data reference of entity to be observed
        /// </summary>
        public DataReference Scope
        {
            get { return _scope; }
            set
            {
                // Clearing first also empties the provider cache, so no cached provider survives
                // pointing at the previous entity's field variables.
                ClearAll();
                // A null value leaves the model empty, and GetRows and GetColumns then return
                // empty lists.
                if (value == null)
                {
                    return;
                }

                // An entity with no entry in the add-in's dictionary gets an empty dictionary, so
                // the table shows only the header row.
                if (!Addin.FieldVariableDict.TryGetValue(value, out _fieldDictionary))
                {
                    _fieldDictionary = new Dictionary<string, FieldVariableDataObject>();
                }
                // The key order is taken once here and fixes which variable each row shows until
                // Scope is set again.
                _names = _fieldDictionary.Keys.ToArray();

                // The scope is assigned last because ClearAll has just reset it to null.
                _scope = value;

            }
        }

        #endregion

        #region Event handlers
        /// <summary>
        /// Handler to events.
        /// </summary>
        /// <param name="eventInfo">The event that fired.</param>
        public void InternalEvents(IEvent eventInfo)
        {
            var info = eventInfo as UISelectionEvent;

            if (info == null)
            {
                return;
            }

            // This only applies when the "Property" view belongs to this workspace's model. A
            // detail-table selection without a SelectionTag then clears the table.
            if (info.View.Name == "Property" && ReferenceEquals(Instance(info.View.Workspace), this))
            {
                var pView = info.View as TableView;
                if (
                    !info.ContainsSelection<SelectionTag>() &&
                    pView != null &&
                    pView.TableModel == DetailModel.Instance(pView.Workspace)
                    )
                {
                    ClearAll();
                    NotifyObservers(ViewModelEvent.UPDATE);
                    return;
                }
            }

            // Any selection that includes a field-variable tag triggers a refresh, even when the
            // scope does not change.
            if (info.ContainsSelection<SelectionTag>())
            {
                var selection = info.GetSelection<SelectionTag>();
                bool foundData = selection.Cast<SelectionTag>().Any(selectionTag => selectionTag.SelectionType == SelectionTag.ESelectionType.FieldVariable);
                if (foundData)
                {
                    NotifyObservers(ViewModelEvent.UPDATE);
                }
            }

            // Only a "Selection Changed" event raised by this workspace's outline model rebinds
            // the scope to the entity shown in the detail model.
            if (info.Name != "Selection Changed" || !OutlineModel.Instance(info.View.Workspace).Equals(info.View.Model))
            {
                return;
            }
            Scope = DetailModel.Instance(info.View.Workspace).EntityReference;
            NotifyObservers(ViewModelEvent.UPDATE);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for FieldVariableTableModel
        /// </summary>
        public FieldVariableTableModel()
        {
            // The table passes (row, column), but Provider takes (property, row). The column index
            // is cast to the enum, so the column order must match the FieldVariableProperties
            // declaration order.
            _cellProvider = (row, column) => Provider((FieldVariableProperties)column, row);
            _cellProviderCache = new Dictionary<KeyValuePair<int, FieldVariableProperties>, FieldVariableDataProvider>();
            _fieldDictionary = new Dictionary<string, FieldVariableDataObject>();
        }
        #endregion

        #region Map functions

        /// <summary>
        /// Fetch the instance of this model in the given workspace
        /// </summary>
        internal static FieldVariableTableModel Instance(Workspace workspace)
        {
            // This returns the model that SetInstance attached to the workspace.
            return workspace.GetCustomData<FieldVariableTableModel>();
        }

        /// <summary>
        /// Sets the instance of this model in the given workspace
        /// </summary>
        internal static void SetInstance(Workspace workspace, FieldVariableTableModel model)
        {
            workspace.AttachCustomData(model);
            // Providers are created with this Workspace, so it must be set before any cell is
            // requested.
            model.Workspace = workspace;
        }

        /// <summary>
        /// Remove all custom data
        /// </summary>
        public void ClearAll()
        {
            // Callers that need a working table must set Scope again after this, because GetRows
            // relies on _names being non-null whenever Scope is non-null.
            _scope = null;        
            _names = null;
            _fieldDictionary = null;
            _cellProviderCache.Clear();
        }
        #endregion

        #region View Interface

        /// <summary>
        /// Returns the rows.
        /// </summary>
        public override List<Row> GetRows()
        {
            if (Scope == null)
            {
                return new List<Row>();
            }

            // Row 0 is the header row, which shows the property names. Rows 1..N map to
            // _names[0..N-1]. For example, three variables give four rows.
            var rows = new List<Row> { new Row(default(string), 0, default(Row.RowStyle)) };

            for (int i = 1; i <= _names.Length; i++)
            {
                rows.Add(new Row(default(string), i));
            }

            return rows;
        }

        /// <summary>
        /// Returns the label of this model.
        /// </summary>
        public override string Label
        {
            get
            {
                var view = DetailModel.Instance(Workspace).View;
                if (view == null || Scope == null)
                {
                    return View.NoData;
                }
                var detailGrid = view.GridView;

                if (detailGrid.SelectedCells.Count <= 0)
                {
                    return View.NoData;
                }
                // The row is shifted by one so the label numbers the detail rows from 1.
                var coordinate = new Coordinate
                {
                    Row = detailGrid.SelectedCells[0].StartRowIndex + 1,
                    Column = detailGrid.SelectedCells[0].StartColumnIndex
                };
                return EDLocale.TableOfDetail(coordinate.Row.ToString(), "") +
                  Message.Format(DetailModel.Instance(Workspace).EntityReference.BaseName) + " " + EDLocale.FieldVariables();
            }
        }

        /// <summary>
        /// Gets a list of columns for the current model
        /// </summary>
        public override List<Column> GetColumns()
        {
            if (Scope == null)
            {
                return new List<Column>();
            }

            // There is one column per enum member, indexed 0..count-1 in declaration order.
            return Enum.GetNames(typeof(FieldVariableProperties)).Select((name, i) => new Column(i)).ToList();
        }

        /// <summary>
        /// Returns cell data for the given row and column.
        /// </summary>
        public override TableCellInfo GetCellData(Row row, Column column)
        {
            return _cellProvider(row.Index, column.Index).GetCellInfo();
        }

        /// <summary>
        /// Sets the given cell to the given value
        /// </summary>
        public override bool SetCellValue(Row row, Column column, string value)
        {
            var provider = _cellProvider(row.Index, column.Index);
            // Observers are notified even when validation rejects the value, so the cell redraws
            // its stored value.
            bool success = provider.SetValue(value);

            NotifyObservers(ViewModelEvent.UPDATE);
            return success;
        }
        #endregion

        #region Other Helpers
        private FieldVariableDataProvider Provider(FieldVariableProperties property, int row)
        {
            // The table row is converted to an index into _names. Row 0 becomes -1, which means
            // the header and has no data object.
            row--;
            // Header providers get a null data object, and GetCellInfo then returns the localized
            // property name as a read-only cell.
            FieldVariableDataObject fieldVariableDataObject = row == -1 ? null : _fieldDictionary[_names[row]];

            // The cache key uses the adjusted row, so the header row is cached under -1.
            var key = new KeyValuePair<int, FieldVariableProperties>(row, property);

            FieldVariableDataProvider provider;
            if (_cellProviderCache.TryGetValue(key, out provider))
            {
                return provider;
            }

            switch (property)
            {
                case FieldVariableProperties.VariableName:
                    _cellProviderCache[key] = new NameFieldVariableDataProvider(Workspace, fieldVariableDataObject);
                    break;
                case FieldVariableProperties.Unit:
                    _cellProviderCache[key] = new UnitFieldVariableDataProvider(Workspace, fieldVariableDataObject);
                    break;
                case FieldVariableProperties.Data:
                    _cellProviderCache[key] = new DataFieldVariableDataProvider(Workspace, fieldVariableDataObject);
                    break;
                case FieldVariableProperties.LowerLimit:
                    _cellProviderCache[key] = new LowerLimitFieldVariableDataProvider(Workspace,
                        fieldVariableDataObject);
                    break;
                case FieldVariableProperties.UpperLimit:
                    _cellProviderCache[key] = new UpperLimitFieldVariableDataProvider(Workspace,
                        fieldVariableDataObject);
                    break;
                default:
                    // Any enum member added without a provider case fails here when its column is
                    // first drawn.
                    throw new NotImplementedException();
            }
            return _cellProviderCache[key];
        }

        #endregion
    }

    /// <summary>
    /// Abstract base class for both data object field variables and predefined field variables
    /// </summary>
    internal abstract class FieldVariableDataProvider
    {
        #region Members
        /// <summary>
        /// Data Object
        /// </summary>
        protected DataReference DrFieldVariableDataObject;
        /// <summary>
        /// Field variable data object handled by this provider
        /// </summary>
        protected FieldVariableDataObject FieldVariableDataObject;
        /// <summary>
        /// Workspace on which this provider operates
        /// </summary>
        protected Workspace Workspace;
        /// <summary>
        /// Current property being handled
        /// </summary>
        protected FieldVariableProperties Property;

        #endregion

        #region Static Methods
        /// <summary>
        /// Maps enumeration to qdx property name
        /// </summary>
        /// <param name="prop">Enumeration value</param>
        /// <returns>Corresponding QDX property name</returns>
        public static string GetPropertyName(FieldVariableProperties prop)
        {
            // These are the entity property names read and written through the standard get/set
            // property commands. The numeric values use their string forms so that "Program
            // Controlled" can be stored.
            switch (prop)
            {
                case FieldVariableProperties.VariableName:
                    return "VariableName";
                case FieldVariableProperties.Unit:
                    return "Unit";
                case FieldVariableProperties.Data:
                    return "DataString";
                case FieldVariableProperties.UpperLimit:
                    return "UpperLimitString";
                case FieldVariableProperties.LowerLimit:
                    return "LowerLimitString";
                default:
                    throw new ArgumentException();
            }
        }
        #endregion

        #region Accessors
        /// <summary>
        /// Get or set the data reference to the data object being handled by this provider
        /// </summary>
        public DataReference FieldVariableDataObjectDataReference
        {
            get { return DrFieldVariableDataObject; }
            set
            {
                DrFieldVariableDataObject = value;
                // Setting the reference also rebinds the data object from the current project, so
                // the two stay in step.
                FieldVariableDataObject = CurrentContext.AsQueryContext.Project.Bind<FieldVariableDataObject>(value);
            }
        }



        #endregion
        #region View Interface

        /// <summary>
        /// Get the information for the cell being handled by this provider
        /// </summary>
        public virtual TableCellInfo GetCellInfo()
        {
            if (FieldVariableDataObject == null)
            {
                // With no data object this is the header cell, which shows the localized property
                // name and is read-only.
                return new TableCellInfo(EDLocale.FieldVariableProperty(Property), true);
            }

            // Locks are suspended for the query so the read is not blocked by the entity's lock
            // state.
            using (LockHelper.SuspendLocks(CurrentContext.AsCommandContext))
            {
                return
                    new TableCellInfo(
                        Standard.GetEntityPropertyQuery.InvokeAndWait(CurrentContext.AsQueryContext,
                            FieldVariableDataObject.GetDataReference(), GetPropertyName(Property)).ToString(), false);
            }
        }

        /// <summary>
        /// Set the value for this provider
        /// </summary>
        public virtual bool SetValue(object value)
        {
            // The value is written as given, with no validation. Subclasses validate before
            // calling this method.
            using (LockHelper.SuspendLocks(CurrentContext.AsCommandContext))
            {
                Standard.SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext,
                    FieldVariableDataObject.GetDataReference(), GetPropertyName(Property), value);
            }
            // This returns true unconditionally. Any failure in the command is not reflected in
            // the result.
            return true;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for FieldVariableDataProvider
        /// </summary>
        /// <param name="workspace">Workspace</param>
        /// <param name="data">Associated field variable data</param>
        protected FieldVariableDataProvider(Workspace workspace, FieldVariableDataObject data)
        {
            Workspace = workspace;
            FieldVariableDataObject = data;
        }
        #endregion
    }

    /// <summary>
    /// Variable name handler
    /// </summary>
    internal class NameFieldVariableDataProvider : FieldVariableDataProvider
    {
        #region View Interface
        /// <summary>
        /// Get the information for the cell being handled by this provider
        /// </summary>
        public override TableCellInfo GetCellInfo()
        {
            // The name is read straight from the object and is shown read-only, so names cannot be
            // edited from this table.
            return FieldVariableDataObject == null
                ? base.GetCellInfo()
                : new TableCellInfo(Message.Format(FieldVariableDataObject.VariableName), true);
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor for NameFieldVariableDataProvider
        /// </summary>
        /// <param name="workspace">Workspace</param>
        /// <param name="data">Associated field variable data</param>
        public NameFieldVariableDataProvider(Workspace workspace, FieldVariableDataObject data)
            : base(workspace, data)
        {
            Property = FieldVariableProperties.VariableName;
        }
        #endregion
    }

    /// <summary>
    /// Unit handler
    /// </summary>
    internal class UnitFieldVariableDataProvider : FieldVariableDataProvider
    {
        #region View Interface
        /// <summary>
        /// Get the information for the cell being handled by this provider
        /// </summary>
        public override TableCellInfo GetCellInfo()
        {
            if (FieldVariableDataObject == null)
            {
                return base.GetCellInfo();
            }

            var optionSpec = new OptionSpec { IsMultiSelect = false, Access = default(SpecAccess) };
            
            var quantityValues = new List<string>();
            var quantityNames = new List<string>();
            // Dimensionless quantities get an empty option list, so there are no units to choose
            // from.
            if (FieldVariableDataObject.QuantityType != "Dimensionless")
            {
                foreach (var unit in UnitsManagerWrapper.GetQuantityUnits(FieldVariableDataObject.QuantityType))
                {
                    quantityNames.Add(EDLocale.LocalizeString(unit));
                    quantityValues.Add(unit);
                }
            }
            optionSpec.Options = quantityValues.ToArray();
            optionSpec.OptionLabels = quantityNames.ToArray();


            // The cell is an editable dropdown whose current selection is the stored unit string.
            return new TableCellInfo(optionSpec, FieldVariableDataObject.Unit, false);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for UnitFieldVariableDataProvider
        /// </summary>
        /// <param name="workspace">Workspace</param>
        /// <param name="data">Associated field variable data</param>
        public UnitFieldVariableDataProvider(Workspace workspace, FieldVariableDataObject data)
            : base(workspace, data)
        {
            Property = FieldVariableProperties.Unit;
        }
        #endregion
    }

    /// <summary>
    /// Base class for field variables that contain a single quantity value
    /// </summary>
    /// <typeparam name="T">Quantity Type</typeparam>
    internal abstract class QuantityFieldVariableDataProvider<T> : FieldVariableDataProvider
    {
        #region Members
        /// <summary>
        /// Conversion function that takes a string and converts it to the given quantity type
        /// </summary>
        private readonly Func<string, T> _conversionMethod;

        /// <summary>
        /// This is the text shown in place of the stored "Program Controlled" marker.
        /// </summary>
        private string _defaultString;
        #endregion
        #region View Interface

        /// <summary>
        /// Get the information for the cell being handled by this provider
        /// </summary>
        public override TableCellInfo GetCellInfo()
        {
            if (FieldVariableDataObject == null)
            {
                return base.GetCellInfo();
            }

            string val;
            using (LockHelper.SuspendLocks(CurrentContext.AsCommandContext))
            {
                val =
                    Standard.GetEntityPropertyQuery.InvokeAndWait(CurrentContext.AsQueryContext,
                        FieldVariableDataObject.GetDataReference(), GetPropertyName(Property)).ToString();
            }
            // The stored marker is replaced for display. The Data column shows a formatted zero,
            // and the limit columns show the localized marker.
            if (val == "Program Controlled")
            {
                val = _defaultString;
            }

            return new TableCellInfo(val, false);
        }
        /// <summary>
        /// Set the value for this provider
        /// </summary>
        public override bool SetValue(object value)
        {
            // A null or empty input resets the property to "Program Controlled" and skips parsing.
            if (value == null || string.IsNullOrEmpty(value.ToString()))
            {
                return base.SetValue("Program Controlled");
            }

            // Writing the literal marker is accepted without parsing, because it is not a number.
            if (value.ToString() == "Program Controlled")
            {
                return base.SetValue(value);
            }

            T convertedVal;
            try
            {
                // The parse only validates the input. The original string, not the converted
                // number, is what gets stored.
                convertedVal = _conversionMethod(value.ToString());
            }
            catch (Exception)
            {
                // A parse failure shows an error box naming the input and the target type, then
                // rejects the edit.
                MessageBox.Show(UIManager.Instance.MainWindow.Window,
                    EDLocale.InvalidNumber(value.ToString(), typeof (T).Name), "", MessageBoxType.Error,
                    MessageBoxButtons.Ok);
                return false;
            }

            string message;
            if (!IsValid(convertedVal, out message))
            {
                MessageBox.Show(UIManager.Instance.MainWindow.Window, message, "", MessageBoxType.Error,
                    MessageBoxButtons.Ok);
                return false;
            }

            return base.SetValue(value);
        }
        #endregion 
        #region Virtual functions
        /// <summary>
        /// Checks to see if the given input is valid. A list of brief warning messages is returned for display to the user
        /// </summary>
        /// <returns>Whether the input is valid</returns>
        public virtual bool IsValid(T input, out string message)
        {
            message = string.Empty;
            return true;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for QuantityFieldVariableDataProvider
        /// </summary>
        /// <param name="workspace">Workspace</param>
        /// <param name="data">Associated field variable data</param>
        /// <param name="conversionMethod">Conversion function that takes a string and converts it to the given quantity type</param>
        /// <param name="defaultString">sting to use for the default when data not currently available.</param>
        protected QuantityFieldVariableDataProvider(Workspace workspace, FieldVariableDataObject data, Func<string, T> conversionMethod, string defaultString = "Program Controlled")
            : base(workspace, data)
        {
            _conversionMethod = conversionMethod;
            // The default string is formatted here once, at construction.
            _defaultString = Message.Format(defaultString);
        }
        #endregion

    }

    /// <summary>
    /// Data value handler
    /// </summary>
    internal class DataFieldVariableDataProvider : QuantityFieldVariableDataProvider<double>
    {

        #region Constructor
        /// <summary>
        /// Constructor for DataFieldVariableDataProvider
        /// </summary>
        /// <param name="workspace">Workspace</param>
        /// <param name="data">Associated field variable data</param>
        public DataFieldVariableDataProvider(Workspace workspace, FieldVariableDataObject data)
            : base(workspace, data, str => double.Parse(str, NumberStyles.Any, CultureInfo.CurrentCulture), OptionsHelper.GetDisplayString(0d))
        {
            Property = FieldVariableProperties.Data;
        }
        #endregion
    }

    /// <summary>
    /// Lower limit handler
    /// </summary>
    internal class LowerLimitFieldVariableDataProvider : QuantityFieldVariableDataProvider<double>
    {

        #region Constructor
        /// <summary>
        /// Constructor for LowerLimitFieldVariableDataProvider
        /// </summary>
        /// <param name="workspace">Workspace</param>
        /// <param name="data">Associated field variable data</param>
        public LowerLimitFieldVariableDataProvider(Workspace workspace, FieldVariableDataObject data)
            : base(workspace, data, str => double.Parse(str, NumberStyles.Any, CultureInfo.CurrentCulture))
        {
            Property = FieldVariableProperties.LowerLimit;
        }
        #endregion
        #region Misc functions
        public override bool IsValid(double input, out string message)
        {
            message = string.Empty;
            //pass when the other value is Program Controlled
            if (FieldVariableDataObject.UpperLimitString == "Program Controlled" ||
                input < FieldVariableDataObject.AdaptedObject.UpperLimit)
            {
                return true;
            }

            message = EDLocale.LowerLimitUpperLimit();
            return false;
        }
        #endregion
    }

    /// <summary>
    /// Upper limit handler
    /// </summary>
    internal class UpperLimitFieldVariableDataProvider : QuantityFieldVariableDataProvider<double>
    {

        #region Constructor
        /// <summary>
        /// Constructor for UpperLimitFieldVariableDataProvider
        /// </summary>
        /// <param name="workspace">Workspace</param>
        /// <param name="data">Associated field variable data</param>
        public UpperLimitFieldVariableDataProvider(Workspace workspace, FieldVariableDataObject data)
            : base(workspace, data, str => double.Parse(str, NumberStyles.Any, CultureInfo.CurrentCulture))
        {
            Property = FieldVariableProperties.UpperLimit;
        }
        #endregion
        #region Misc functions
        public override bool IsValid(double input, out string message)
        {
            message = string.Empty;
            //pass when the other value is Program Controlled
            if (FieldVariableDataObject.LowerLimitString == "Program Controlled" ||
                input > FieldVariableDataObject.AdaptedObject.LowerLimit)
            {
                return true;
            }

            message = EDLocale.UpperLimitLowerLimit();
            return false;
        }
        #endregion
    }
}
