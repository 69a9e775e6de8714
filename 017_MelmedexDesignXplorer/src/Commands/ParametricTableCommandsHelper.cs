using Locale = Melmedex.Core.Locale;
using System;
using System.Collections.Generic;
using System.Linq;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.DataModel;
using Coerce = Melviren.TabularData.Coerce;

namespace Melmedex.DesignXplorer.Commands
{
	// Helper class to centralize common aspects of internal and public APIs for manipulating table objects.
class ParametricTableCommandsHelper
{
    /// <summary>
    /// Creates a new instance of ParametricTableCommandsHelper and sets the table object that will be setup for commands handling.
    /// </summary>
    public ParametricTableCommandsHelper(IQueryContext context, DataReference parametricTable)
    {
        this.SetParametricTable(context, parametricTable);
    }

    /// <summary>
    /// Static version of RefreshModelState. Needed so it can be used when editing parameter values.
    /// </summary>
    public static void RefreshModelState(IFullContext context, DataContainerReference container)
    {
        DataReference drMM = Addin.GetMetaModelFromContainer(context, container);
        if (drMM != null)
        {
            ModelDataObject mm = context.Project.TryBind<ModelDataObject>(drMM);
            if (mm != null)
            {
                // Unmanaged edits are processed first, so the model state is current before its
                // warning reasons are rechecked.
                mm.RefreshState_ProcessUnmanagedDataChanges(context);

                // Rechecks the approval warning, because newly written data can invalidate earlier
                // approved generated data.
                mm.State.CheckWarningReasons(WarningReasons.GeneratedDataApproved, null);
            }
        }
    }

    /// <summary>
    /// This method signals the host model that a data is modified and that results must be updated.
    /// Without this method, the results are not updated and the "Simulation Needed" icon does not appear.
    /// It is used for read/write operations because write operations are often done through the UI.
    /// </summary>
    public void RefreshModelState(IFullContext context)
    {
        RefreshModelState(context, this._tableObject.Container.ContainerReference);
    }

    #region Public methods

    /// <summary>
    /// Sets the data object tied to this instance of handling.
    /// Also does all checks on the referenced data object.
    /// </summary>
    public void SetParametricTable(IQueryContext context, DataReference parametricTable)
    {
        // Both fields are cleared first, so a failed rebind leaves the helper empty and the
        // guarded members return their defaults instead of the old table.
        this._tabularData = null;
        this._tableObject = null;

        // An unbound or stale reference is reported as a null argument.
        if (parametricTable == null || !parametricTable.IsAlive)
        {
            throw new ArgumentNullException("parametricTable");
        }
        this._tableObject = context.Project.TryBind<ParametricTableDataObject>(parametricTable);
        if (this._tableObject == null || !this._tableObject.IsLoaded)
        {
            throw new ArgumentNullException("parametricTable");
        }
        // _tabularData may be null here, and the cell methods use it without a check.
        this._tabularData = context.Project.TryBind<IDXTabularData>(this._tableObject.Provider);
    }

    /// <summary>
    /// The number of rows in the table
    /// </summary>
    public int DimRow { get { return this._tableObject == null ? 0 : this._tableObject.DimRow; } }

    /// <summary>
    /// The number of columns in the table
    /// </summary>
    public int DimCol { get { return this._tableObject == null ? 0 : this._tableObject.DimCol; } }

    /// <summary>
    /// Whether or not the table is readonly.
    /// </summary>
    public bool IsReadOnly { get { return this._tableObject == null || this._tableObject.IsReadOnly; } }

    /// <summary>
    /// Whether or not the table has an update order for each row.
    /// </summary>
    public bool HasUpdateOrder { get { return this._tableObject != null && this._tableObject.HasUpdateOrder; } }

    /// <summary>
    /// Whether or not the table can have externally written data.
    /// </summary>
    public bool OutputValuesEditable { get { return this._tableObject != null && this._tableObject.OutputValuesEditable; } }

    /// <summary>
    /// Updates the max update order value for the table.
    /// </summary>
    public double MaxUpdateOrder
    {
        // Setting this with no table is silently ignored.
        set
        {
            if (this._tableObject != null)
            {
                this._tableObject.MaxUpdateOrder = value;
            }
        }
    }

    /// <summary>
    /// The underlying design sets.
    /// </summary>
    public IListCpp DesignSets
    {
        // Null is returned both when there is no table and when the initial object is not an
        // IListCpp.
        get { return this._tableObject == null ? null : this._tableObject.AdaptedObject.InitialObject as IListCpp; }
    }

    /// <summary>
    /// Helper to signal data OnChanged() after external updates to the table
    /// </summary>
    public void SignalPropertyChanges(IFullContext context, string propertyName)
    {
        if (this._tableObject != null)
        {
            // The container write lock is held while change notifications run, so listeners see a
            // consistent table.
            using (context.ContainerWriteLock(this._tableObject.Container.ContainerReference))
            {
                this._tableObject.SignalPropertyChanges(new string[] { propertyName });
            }
        }
    }

    /// <summary>
    /// Adds a row to table
    /// </summary>
    public void AddRow()
    {
        if (this._tableObject != null)
        {
            this._tableObject.AddRow();
        }
    }

    public void SetRowUpdateOrder(int rowIndex, double updateOrder)
    {
        lock (Addin.Locker)
        {
            if (this._tableObject != null)
            {
                // The update order is addressed by the column name "Update Order", not by an
                // index, so it does not depend on column filtering.
                this._tableObject.AdaptedObject.put_Value(rowIndex, "Update Order", updateOrder);
            }
        }
    }

    public double GetRowUpdateOrder(int rowIndex)
    {
        // With no table the result is 0. Otherwise the stored value is converted with invariant
        // culture.
        return (this._tableObject == null
            ? 0
            : Convert.ToDouble(this._tableObject.GetValue(rowIndex, "Update Order"), System.Globalization.CultureInfo.InvariantCulture)
            );
    }

    public string GetRowName(int rowIndex)
    {
        return (this._tableObject == null ? string.Empty : this._tableObject.AdaptedObject.get_NameRow(rowIndex));
    }

    /// <summary>
    /// Sets 1 row of variable values using the passed User String Array.
    /// </summary>
    public void SetRowValues(IFullContext context, int rowIndex, List<string> rowValues)
    {
        int j = 0;
        // Columns are matched to rowValues by position among the variables that pass the filter.
        // rowValues must hold at least that many entries, or indexing throws.
        foreach (ParametricTableVariable variable in Coerce.ToEnumerable(this._tabularData.GetVariableInfoIter(this._tableObject),
            new Coerce.Exclude<IVariableInfo>(TabularDataHelper.FilterNonParametricTableVariable)))
        {
            string value = rowValues[j];
            this.SetValueForVariable(context, rowIndex, j, variable, value);
            j++;
        }
    }

    /// <summary>
    /// Sets the value for the single column
    /// </summary>
    public void SetCellValue(IFullContext context, int rowIndex, int columnIndex, string value)
    {
        // The column index counts only filtered variables. An index past the end makes ElementAt
        // throw ArgumentOutOfRangeException.
        ParametricTableVariable variable = Coerce.ToEnumerable(this._tabularData.GetVariableInfoIter(this._tableObject),
            new Coerce.Exclude<IVariableInfo>(TabularDataHelper.FilterNonParametricTableVariable))
            .ElementAt(columnIndex) as ParametricTableVariable;
        this.SetValueForVariable(context, rowIndex, columnIndex, variable, value);
    }

    /// <summary>
    /// Gets the value from the 1 column
    /// </summary>
    public string GetCellValue(IQueryContext context, int rowIndex, int columnIndex)
    {
        ParametricTableVariable variable = Coerce.ToEnumerable(this._tabularData.GetVariableInfoIter(this._tableObject),
            new Coerce.Exclude<IVariableInfo>(TabularDataHelper.FilterNonParametricTableVariable))
            .ElementAt(columnIndex) as ParametricTableVariable;
        return this.GetValueForVariable(context, rowIndex, columnIndex, variable);
    }

    public object GetCellRawValue(IQueryContext context, int rowIndex, int columnIndex)
    {
        ParametricTableVariable variable = Coerce.ToEnumerable(this._tabularData.GetVariableInfoIter(this._tableObject),
            new Coerce.Exclude<IVariableInfo>(TabularDataHelper.FilterNonParametricTableVariable))
            .ElementAt(columnIndex) as ParametricTableVariable;
        return this.GetRawValueForVariable(context, rowIndex, columnIndex, variable);
    }

    /// <summary>
    /// Determines if a parameter is part of this instance or not
    /// </summary>
    public bool HasParameter(string parameterName, out int index)
    {
        index = 0;
        // The index returned is the position among filtered variables, so it can be passed
        // straight to SetCellValue and GetCellValue. On a miss it equals the variable count.
        foreach (ParametricTableVariable variable in Coerce.ToEnumerable(this._tabularData.GetVariableInfoIter(this._tableObject),
            new Coerce.Exclude<IVariableInfo>(TabularDataHelper.FilterNonParametricTableVariable)))
        {
            if (variable.Parameter.Name == parameterName)
            {
                return true;
            }
            index++;
        }
        return false;
    }
    #endregion

    #region Private methods

    private void SetValueForVariable(IFullContext context, int rowIndex, int colIndex, ParametricTableVariable variable, string value)
    {
        if (variable == null)
        {
            return;
        }
        object valueToSet = null;

        // Only parameter-value columns go through parameter-aware conversion. Every other column
        // falls through to the plain invariant double parse below.
        if (variable.DataAreParameterValues)
        {
            var prp = context.Project.TryBind<InputParameterDataObject>(variable.Parameter);
            if (prp != null && prp.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
            {
                // Level-type discrete parameters take an integer index. Any text that is not an
                // integer is rejected here rather than stored.
                if (prp.DiscreteType == InputParameterDataObject.enumDiscreteType.eInteger)
                {
                    int idx;
                    if (Int32.TryParse(value, out idx))
                    {
                        valueToSet = idx;
                    }
                    else
                    {
                        var message = Locale.Message.Format("Input string '{0}' is not in a correct format for the parameter {1} which only accepts discrete integer values.", value, prp.IMID);
                        throw new System.ArgumentException(message, "RowValues");
                    }
                }
                else
                {
                    // Other discrete types store the user string as it is, which also keeps the
                    // unit conversion below from running.
                    valueToSet = value;
                }
            }

            // Continuous parameters, or a parameter that cannot be bound, are converted from user
            // units to stored units.
            if (valueToSet == null)
            {
                valueToSet = Addin.ConvertUserValueToDataValue(context, variable.Parameter, value);
            }
        }

        if (valueToSet == null)
        {
            // Invariant culture is used, so "1.5" parses the same on every machine locale. Bad
            // input throws FormatException.
            valueToSet = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        // Writes to the adapted object are serialized on the shared add-in lock, matching
        // SetRowUpdateOrder.
        lock (Addin.Locker)
        {
            this._tableObject.AdaptedObject.put_Value(rowIndex, colIndex, valueToSet);
        }
    }

    private string GetValueForVariable(IQueryContext context, int rowIndex, int colIndex, ParametricTableVariable variable)
    {
        string valueToReturn;
        // Cell reads use the raw column index, while the variable passed in comes from the
        // filtered variable list; both are taken to point at the same column.
        var rawValue = this._tableObject.GetValue(rowIndex, colIndex);
        if (rawValue is double)
        {
            valueToReturn = ((double)rawValue).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
        }
        else
        {
            valueToReturn = Convert.ToString(rawValue, System.Globalization.CultureInfo.InvariantCulture);
        }

        // Empty strings and columns with no parameter skip conversion, so an empty cell stays
        // empty instead of failing the integer parse.
        if (variable.Parameter != null && !string.IsNullOrEmpty(valueToReturn))
        {
            var prp = context.Project.TryBind<InputParameterDataObject>(variable.Parameter);
            if (prp != null && prp.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
            {
                // For discrete parameters the stored value is an integer level index, and the user
                // value is the level it points to. A stored 2 returns prp.GetLevel(2) as a string.
                valueToReturn = Convert.ToString(prp.GetLevel(Convert.ToInt32(valueToReturn, System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                // Stored data is converted to user units, and "R" formatting keeps a double
                // round-trippable, so writing the string back gives the same value.
                valueToReturn = Addin.ConvertDataValueToUserValue(context, variable.Parameter, valueToReturn).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        return valueToReturn;
    }

    private object GetRawValueForVariable(IQueryContext context, int rowIndex, int colIndex, ParametricTableVariable variable)
    {
        object valueToReturn = this._tableObject.GetValue(rowIndex, colIndex);
        // A null cell is returned as null without any conversion.
        if (valueToReturn != null)
        {
            var prp = context.Project.TryBind<InputParameterDataObject>(variable.Parameter);
            if (prp != null && prp.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
            {
                // Discrete parameters return the level object, unlike GetCellValue, which returns
                // a string.
                valueToReturn = prp.GetLevel(Convert.ToInt32(valueToReturn, System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                valueToReturn = Addin.ConvertDataValueToUserValue(context, variable.Parameter, valueToReturn);
            }
        }
        return valueToReturn;
    }
    #endregion

    private ParametricTableDataObject _tableObject;
    private IDXTabularData _tabularData;
} // ParametricTableCommandsHelper class
} // Melmedex.DesignXplorer.Commands namespace
