/*
 * Wraps an IDXDataTable as a data-model entity that exposes the table's size and some
 * update-tracking flags as specs, and serves the same entity as a one-sheet tabular data source.
 * Row edits, value reads, copies and update-order numbering are forwarded to the wrapped table
 * under Addin.Locker. Persistence stores the table's persistent id, and loading either re-attaches
 * that table or creates a fresh one marked out of date. Variable infos added through AddVariable
 * feed the variable iterators until Dispose clears them. A static handler limits the members
 * reported as applicable to the two dimension specs.
 */
using System;
using static Melmedex.Utilities.Table.Column;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.DesignXplorer.ObjectManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;
using Melviren.TabularData;
using Melmedex.Utilities.Collections;
using Melmedex.DesignXplorer.Commands;

namespace Melmedex.DesignXplorer.DataModel
{

    /// <summary>
    /// UI entity for parametric table
    /// </summary>
    [DataEntity("ParametricTable", MemberApplicabilityHandler = typeof(ParametricTableDataObjectMemberApplicabilityHandler), Exposure = ExposureLevel.User, IsParameterizable = false)]
    public class ParametricTableDataObject : TypedAdapterDataObject<IDXDataTable>, IDXSheetInfo, IUpdatableEntity, IDXTabularData
    {
        /// <summary>
        /// Same string as the one given to the DataEntity attribute on this class.
        /// </summary>
        public const string EntityType = "ParametricTable";

        /// <summary>
        /// Set at the end of Dispose so that any later call returns at once.
        /// </summary>
        private bool _isdisposed;

        /// <summary>
        /// Lookups of "DimCol" are answered from the wrapped table in DoPropertyLookup, while Width
        /// reads this field directly.
        /// </summary>
        [Spec(Label = "Number of Columns", Usage = SpecUsage.Output, Access = SpecAccess.Read, IsPersistent = false, Exposure = ExposureLevel.User)]
        public int DimCol;

        /// <summary>
        /// Lookups of "DimRow" come from the wrapped table; RowCount and the InitializeUpdateOrder
        /// loop read this field.
        /// </summary>
        [Spec(Label = "Number of Rows", Usage = SpecUsage.Input, Access = SpecAccess.Read, IsPersistent = false, Exposure = ExposureLevel.User)]
        public int DimRow;

        // internal members
        [Spec(Access = SpecAccess.Read, Usage = SpecUsage.Input, IsPersistent = false, Group = "Internal", Exposure = ExposureLevel.Internal)]
        public object InitialObject;

        /// <summary>
        /// Setting it to true through DoPropertyChange refreshes property values, while direct
        /// assignments such as ForceOutOfDate or the new-table path of
        /// ProcessAugmentedPersistedData do not refresh.
        /// </summary>
        [Spec(Access = SpecAccess.Protected, Group = "Internal", Exposure = ExposureLevel.Internal)]
        public bool IsUpToDate;

        /// <summary>
        /// AddRow passes the negation of this flag, so new rows are read-only unless it is true.
        /// </summary>
        [Spec(Default = false, Group = "Internal", Exposure = ExposureLevel.Internal)]
        public bool OutputValuesEditable;

        [Spec(Default = false, Group = "Internal", Exposure = ExposureLevel.Internal)]
        public bool HasUpdateOrder;

        /// <summary>
        /// Highest update order known for the table; GetNextUpdateOrder derives the next number
        /// from it.
        /// </summary>
        [Spec(Default = 0.0, Group = "Internal", Exposure = ExposureLevel.Internal)]
        public double MaxUpdateOrder;

        /// <summary>
        /// ctor
        /// </summary>
        public ParametricTableDataObject(string name, DataObjectContainer owningContainer)
                : this(null, name, owningContainer) { }

        /// <summary>
        /// Variable infos to handle serialization forms
        /// </summary>
        private List<IVariableInfo> _variableInfos = new List<IVariableInfo>();

        /// <summary>
        /// ctor
        /// </summary>
        public ParametricTableDataObject(IDXDataTable table, string name, DataObjectContainer owningContainer)
            : base(table, name, owningContainer, false, true)
        {
            // A new entity starts with no provider, is editable, and allows no adding, removing or
            // promoting of rows.
            Provider = null;
            AllowAddNewRowLabel = String.Empty;
            IsReadOnly = false;
            AllowAddNewRow = false;
            AllowRemoveRow = false;
            AllowPromoteRow = false;

            // The two-argument constructor passes a null table, so the name is only copied onto a
            // table when one is supplied.
            if (table != null)
            {
                table.Name = name;
            }
        }

        /// <summary>
        /// post get-spec
        /// </summary>
        protected override void RefreshPropertyValues()
        {
            // Takes the same lock as the row operations below, so a refresh cannot interleave with
            // a change to the table.
            lock (Addin.Locker)
            {
                base.RefreshPropertyValues();
            }
        }

        /// <summary>
        /// internal property getter
        /// </summary>
        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            // Returns true for names handled here; any other name is left to the base lookup.
            switch (propertyName)
            {
                case "DimCol": propertyValue = AdaptedObject.DimCol; break;
                case "DimRow": propertyValue = AdaptedObject.DimRow; break;
                case "InitialObject": propertyValue = AdaptedObject.InitialObject; break;
                case "IsUpToDate": propertyValue = IsUpToDate; break;
                case "OutputValuesEditable": propertyValue = OutputValuesEditable; break;
                case "HasUpdateOrder": propertyValue = HasUpdateOrder; break;
                case "MaxUpdateOrder": propertyValue = MaxUpdateOrder; break;
                default:
                    return base.DoPropertyLookup(propertyName, out propertyValue);
            }
            return true;
        }

        /// <summary>
        /// internal property setter
        /// </summary>
        protected override bool DoPropertyChange(string propertyName, object propertyValue)
        {
            switch (propertyName)
            {
                // The value is cast, so it must be a boxed bool; only a change to true triggers a
                // refresh of cached property values.
                case "IsUpToDate":
                    IsUpToDate = (bool)propertyValue;
                    if (IsUpToDate)
                    {
                        RefreshPropertyValues();
                    }
                    break;
                case "HasUpdateOrder":
                    HasUpdateOrder = (bool)propertyValue;
                    break;
                case "MaxUpdateOrder":
                    MaxUpdateOrder = (double)propertyValue;
                    break;
                default:
                    return base.DoPropertyChange(propertyName, propertyValue);
            }
            return true;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            if (_isdisposed)
            {
                return;
            }

            // While updates are active the table is handed to KeepObjectAlive and is neither
            // cleared nor base-disposed; otherwise it is released from KeepObjectAlive, cleared
            // and the base is disposed.
            if (Singleton<UpdateMonitor>.Instance.HasActiveUpdates())
            {
                // delay disposal of the data object
                Singleton<KeepObjectAlive>.Instance.Add(AdaptedObject);
            }
            else
            {
                Singleton<KeepObjectAlive>.Instance.Remove(AdaptedObject);
                AdaptedObject.Clear();
                base.Dispose();
            }

            // Runs in both branches; because _variableInfos becomes null afterwards,
            // ClearSheetVariables checks for null.
            ClearTabularData(); // release tdx references
            _variableInfos = null;
            _isdisposed = true;
        }

        /// <summary>
        /// Add new row
        /// </summary>
        public void AddRow()
        {
            // Does nothing when the entity is not loaded, as do RemoveRow, Clear and GetValue.
            if (IsLoaded)
            {
                lock (Addin.Locker)
                {
                    bool bReadOnly = !OutputValuesEditable;
                    AdaptedObject.AddRow(bReadOnly);
                }
            }
        }

        /// <summary>
        /// Remove row
        /// </summary>
        public void RemoveRow(int iRowIndex)
        {
            if (IsLoaded)
            {
                lock (Addin.Locker)
                {
                    AdaptedObject.RemoveRow(iRowIndex);
                }
            }
        }

        /// <summary>
        /// Clear
        /// </summary>
        public void Clear()
        {
            if (IsLoaded)
            {
                lock (Addin.Locker)
                {
                    AdaptedObject.Clear();
                }
            }
        }

        /// <summary>
        /// Row and column are passed through untyped; InitializeUpdateOrder, for example, passes an
        /// int row index and the column name "Update Order". Returns null when not loaded.
        /// </summary>
        public object GetValue(object row, object col)
        {
            if (IsLoaded)
            {
                lock (Addin.Locker)
                {
                    return AdaptedObject.get_Value(row, col);
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// serialize data table id
        /// </summary>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // A table without a persistent id is saved as DisplayText plus the "_NeedNewInstance"
            // marker, for example "Table1_NeedNewInstance", which tells the loader to build a new
            // table.
            IPersistentObject id = AdaptedObject as IPersistentObject;
            if (id != null)
            {
                dataPairs.Add("DXDataTableID", id.PersistentID);
            }
            else
            {
                // the entity will need a new instance to be created
                dataPairs.Add("DXDataTableID", this.DisplayText + "_NeedNewInstance");
            }
        }

        /// <summary>
        /// deserialize data table id
        /// </summary>
        public override void ProcessAugmentedPersistedData
            (ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            IDXDataTable table;
            object id;
            // The stored table is re-attached only when the key exists, the id lacks the marker
            // and Addin finds the object; any other case falls through to creating a new table.
            if (dataPairs.TryGetValue("DXDataTableID", out id))
            {
                // The stored value must be a string, or this cast throws.
                string idName = (string)id;
                if (!idName.Contains("_NeedNewInstance"))
                {
                    table = Addin.GetObject<IDXDataTable>(idName);
                    if (table != null)
                    {
                        RestoreAdaptedObject(table);
                        RefreshPropertyValues();
                        return;
                    }
                }
            }

            // The fresh table takes the entity's display text as its name when that text is
            // non-empty.
            table = new DXDataTable();
            if (!String.IsNullOrEmpty(this.DisplayText))
            {
                table.Name = this.DisplayText;
            }

            RestoreAdaptedObject(table);
            RefreshPropertyValues();
            // Assigned directly rather than through DoPropertyChange, so no further refresh runs
            // and the new, empty table is flagged out of date.
            IsUpToDate = false;
        }

        /// <summary>
        /// copy this entity' data table contents to dest
        /// </summary>
        public void CopyTo(ParametricTableDataObject dest)
        {
            // A null or unloaded destination is skipped without error.
            if (dest == null || !dest.IsLoaded)
            {
                return;
            }

            lock (Addin.Locker)
            {
                AdaptedObject.CopyTo(dest.AdaptedObject);
            }
        }

        #region IUpdatableEntity

        /// <summary>
        /// is up-to-date flag
        /// </summary>
        public bool GetIsUpToDate()
        {
            return this.IsUpToDate;
        }

        /// <summary>
        /// is-out-of-date flag
        /// </summary>
        public bool GetIsOutOfDate()
        {
            return !this.IsUpToDate;
        }

        /// <summary>
        /// put this entity into out-of-date state
        /// </summary>
        public void ForceOutOfDate()
        {
            this.IsUpToDate = false;
        }

        /// <summary>
        /// Derived from IsUpToDate alone; setting State, or reading or writing ErrorMessage, throws
        /// NotImplementedException, so callers must avoid them.
        /// </summary>
        public UpdatableEntityState State
        {
            get
            {
                return GetIsUpToDate() ? UpdatableEntityState.UpToDate : UpdatableEntityState.OutOfDate;
            }

            set { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public string ErrorMessage
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
            set { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public string Description
        {
            get { return this.DisplayText; }
        }

        #endregion IUpdatableEntity

        #region IDXTabularData

        /// <summary>
        /// Gets the SheetInfoIter
        /// </summary>
        /// <returns>SheetInfoIter</returns>
        public ISheetInfoIter GetSheetInfoIter()
        {
            // Wraps a one-element list holding this entity, so the entity is its own single sheet.
            return new SheetInfoIter(new List<ISheetInfo> { this }.GetEnumerator());
        }

        /// <summary>
        /// Gets the PrimaryVariableInfo from a particular Sheet
        /// </summary>
        /// <param name="p_sheet">ISheetInfo</param>
        /// <returns>IVariableInfo</returns>
        public IVariableInfo GetPrimaryVariableInfo(ISheetInfo p_sheet)
        {
            // The primary variable is the first one added through AddVariable, or null when none
            // has been added; the sheet argument is not used.
            if (_variableInfos.Count > 0)
            {
                return _variableInfos[0];
            }

            return null;
        }

        /// <summary>
        /// Gets the VariableInfoIterator
        /// </summary>
        /// <param name="sheet">ISheetInfo</param>
        /// <returns>IVariableInfoIter</returns>
        public IVariableInfoIter GetVariableInfoIter(ISheetInfo sheet)
        {
            return new VariableInfoIter(_variableInfos.GetEnumerator());
        }

        /// <summary>
        /// Gets the VariableDataIterator
        /// </summary>
        /// <param name="sheet">ISheetInfo</param>
        /// <param name="variable">IVariableInfo</param>
        /// <returns>IVariableDataIter</returns>
        public IVariableDataIter GetVariableDataIter(ISheetInfo sheet, IVariableInfo variable)
        {
            // The variable must be an IDXVariableInfo: the as cast yields null otherwise, and
            // calling GetValueIterator on it then throws NullReferenceException.
            return (variable as IDXVariableInfo).GetValueIterator();
        }

        string ISheetInfo.Name
        {
            get { return this.Name; }
        }

        public IQualifierIter QualifierList
        {
            // No qualifiers are offered for this sheet.
            get { return null; }
        }

        public int Height
        {
            // Goes through RowCount, so it is 0 when the entity is not loaded, while Width returns
            // DimCol whether or not the entity is loaded.
            get { return RowCount; }
        }

        public int Width
        {
            get { return DimCol; }
        }

        #endregion

        #region IDXSheetInfo

        /// <summary>
        /// DX data entity reference
        /// </summary>
        public DataReference Provider
        {
            get;
            set;
        }

        /// <summary>
        /// DX data entity reference
        /// </summary>
        public DataReference Entity
        {
            // Computed on every access instead of being stored, unlike Provider.
            get { return GetDataReference(); }
        }

        /// <summary>
        /// IsReadOnly
        /// </summary>
        public bool IsReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// AllowAddNewRow returns whether a new row will be appended 
        /// to the end of sheet
        /// </summary>
        public bool AllowAddNewRow
        {
            get;
            set;
        }

        /// <summary>
        /// AllowRemoveRow returns whether a row can be removed from 
        /// the sheet
        /// </summary>
        public bool AllowRemoveRow
        {
            get;
            set;
        }

        /// <summary>
        /// AllowAddNewRowLabel returns the label of the new row
        /// </summary>
        public string AllowAddNewRowLabel
        {
            get;
            set;
        }

        /// <summary>
        /// return the total row
        /// </summary>
        public int RowCount
        {
            get 
            {
                // Reports 0 rather than DimRow while the entity is not loaded.
                if (IsLoaded)
                {
                    return DimRow;
                }
                return 0;
            }
        }

        /// <summary>
        /// return sorting type of this data entity
        /// </summary>
        public ColumnSortingMethod SortingType
        {
            get
            {
                // Always unsortable, independent of table contents.
                return ColumnSortingMethod.Unsortable;
            }
        }

        /// <summary>
        /// Specifies whether or not the input value can be promoted to the design point 
        /// for this row.
        /// </summary>
        public bool AllowPromoteRow
        {
            get;
            set;
        }

        #endregion

        #region Updateorder related

        /// <summary>
        /// Yields the next whole number strictly above MaxUpdateOrder: 3.0 gives 4.0, and 3.5
        /// truncates to 3 and gives 4.0.
        /// </summary>
        private double GetNextUpdateOrder()
        {
            double dMaxUpdateOrder = MaxUpdateOrder;
            return ((dMaxUpdateOrder - (int)dMaxUpdateOrder) == 0) ? (dMaxUpdateOrder + 1.0) : ((int)dMaxUpdateOrder + 1.0);
        }

        /// <summary>
        /// Enables table to support update order semantics (primarily after loading old projects)
        /// </summary>
        internal void InitializeUpdateOrder()
        {
            // Reset before the scan, so the maximum is rebuilt from the table. Rows holding 0
            // receive the next whole number, and larger stored values raise the maximum. For
            // orders 0, 2.5, 0 the rows become 1, 2.5 and 3, leaving MaxUpdateOrder at 3.
            MaxUpdateOrder = 0.0;
            lock (Addin.Locker)
            {
                for (int iRow = 0; iRow < DimRow; iRow++)
                {
                    // The cell is unboxed as a double, so the table must have an "Update Order"
                    // column whose cells hold doubles, or the cast throws.
                    double dUpdateOrder = (double)AdaptedObject.get_Value(iRow, "Update Order");
                    if (dUpdateOrder == 0.0)
                    {
                        dUpdateOrder = GetNextUpdateOrder();
                        AdaptedObject.put_Value(iRow, "Update Order", dUpdateOrder);
                        MaxUpdateOrder = dUpdateOrder;
                    }
                    else if (dUpdateOrder > MaxUpdateOrder)
                    {
                        MaxUpdateOrder = dUpdateOrder;
                    }
                }
            }
        }
        #endregion

        #region Tabular loader methods
        /// <summary>
        /// Gets the number of SheetInfos
        /// </summary>
        public int SheetCount
        {
            // Enumerates the iterator built by GetSheetInfoIter, so the count is always 1.
            get { return (from sheet in Coerce.ToEnumerable(GetSheetInfoIter()) select sheet).Count(); }
        }

        /// <summary>
        /// Adds a SheetInfo
        /// </summary>
        /// <param name="sheet">ISheetInfo</param>
        public void AddSheet(ISheetInfo sheet)
        {
            //nothing to do            
        }

        /// <summary>
        /// Adds a VariableInfo to a particular SheetInfo
        /// </summary>
        /// <param name="sheet">ISheetInfo</param>
        /// <param name="var">IVariableInfo</param>
        public void AddVariable(ISheetInfo sheet, IVariableInfo var)
        {
            // The sheet argument is ignored, and the order of calls decides which variable
            // GetPrimaryVariableInfo returns.
            _variableInfos.Add(var);
        }

        /// <summary>
        /// Clears all Variables from the TDX document
        /// </summary>
        public void ClearSheetVariables()
        {
            // Guards against the null left by Dispose.
            if (_variableInfos != null)
            {
                _variableInfos.Clear();
            }
        }

        public void ClearTabularData()
        {
            this.ClearSheetVariables();
        }

        public int GetVariableCount(ISheetInfo sheet)
        {
            // Counts every variable added, whatever sheet is passed.
            return _variableInfos.Count;
        }
        #endregion

    }

    /// <summary>
    /// Supplies the member list named by the MemberApplicabilityHandler setting on the DataEntity
    /// attribute.
    /// </summary>
    public static class ParametricTableDataObjectMemberApplicabilityHandler
    {
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            // Returns only DimCol and DimRow, whatever type spec, object, data or context is
            // passed in.
            return (new List<string> { "DimCol", "DimRow" }).ToArray();
        }
    }

}
