using System;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Material;
using Melmedex.Utilities.Table;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;
using Melmedex.Core.Units;

namespace Melmedex.EngineeringData.Gui.Models
{
    /// <summary>
    /// LowerMatrixTableModel Class for Tabular data view(Psuedo) of EngineeringData.
    /// A Tabular data which has lower matrix table pattern will be editable for this model, Eg: Linear Elastic AnisotropicD[i,j] data
    /// </summary>
    internal class LowerMatrixTableModel : EDTableModel
    {
        /// <summary>
        /// Model Name
        /// </summary>
        public const string LowerMatrixTableModelName = "Lower Matrix for Engineering Data";

        /// <summary>
        /// Getter of LowerMatrix Table Model instance
        /// </summary>
        /// <param name="workspace"></param>
        /// <returns></returns>
        internal static LowerMatrixTableModel Instance(Workspace workspace)
        {
            // Returns whatever was attached by CreateInstance for this workspace, or the default
            // of GetCustomData when nothing was attached.
            return workspace.GetCustomData<LowerMatrixTableModel>();
        }

        /// <summary>
        /// Setter of LowerMatrix Table Model instance
        /// </summary>
        /// <param name="workspace"></param>
        internal static void CreateInstance(Workspace workspace)
        {
            LowerMatrixTableModel tableModel = new LowerMatrixTableModel();
            // The "as" cast leaves _view null when the workspace has no TabularDataView or it is
            // another view type.
            tableModel._view = workspace.GetView("TabularDataView") as TabularView;
            workspace.AttachCustomData(tableModel);
        }

        /// <summary>
        /// LowerMatrixTableModel constructor
        /// </summary>
        /// <param name="tabularDataRef">TabularData</param>
        /// <param name="sheet">sheet info</param>
        public LowerMatrixTableModel(DataReference tabularDataRef, ISheetInfo sheet)
            : base(tabularDataRef, sheet)
        {
            // Matrix rows are fixed by the elasticity layout, so rows may not be deleted from this
            // table.
            AllowDeleteRow = false;
        }

        /// <summary>
        /// LowerMatrixTableModel constructor
        /// </summary>
        public LowerMatrixTableModel() : base()
        {
            AllowDeleteRow = false;
        }

        /// <summary>
        /// Callback initiated when Workspace Activate. This needs to be query during activating child workspace tabular view.
        /// Activate child view when active in property view.
        ///     1. selection type is not tabular
        ///     2. TabularDataReference container and the reference are alive
        ///     3. material property matches anisotropic elasticity.
        /// </summary>
        protected override bool CanHookTableModel
        {
            get
            {
                // Get selection information from property view if exists
                SelectionTag selection = UI.UIManager.Instance.GetActiveWorkspace().GetView("Property").GetSingleUISelection<SelectionTag>();

                // With no single SelectionTag in the property view, the model is not hooked.
                if (selection != null)
                {
                    // A tabular selection means the tabular view itself is the source, so the
                    // model is not hooked to it.
                    if (selection.SelectionType == SelectionTag.ESelectionType.Tabular)
                    {
                        return false;
                    }

                    // Both the container and the reference must still be alive before binding; a
                    // dead one fails this check and the model is not hooked.
                    if (selection.PropertyDataDataReference != null &&
                        selection.PropertyDataDataReference.Container != null &&
                        selection.PropertyDataDataReference.Container.IsAlive &&
                        selection.PropertyDataDataReference.IsAlive)
                    {
                        IMaterialPropertyData data = CurrentContext.AsQueryContext.Project.TryBind<IMaterialPropertyData>(selection.PropertyDataDataReference);
                        if (data != null)
                        {
                            // Only anisotropic elasticity data is laid out as a lower matrix, so
                            // any other property leaves the table unhooked.
                            MaterialPropertyKey anisotropicElasticity =
                                MaterialPropertyKey.NewKey("Elasticity", null, "Anisotropic", QualifierCollHelper.CreateQualifierColl(null, "Anisotropic").ToString());
                            if (anisotropicElasticity.MatchesMaterialPropertyData(data))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// read-only matrix hook of the table model :
        /// The variable name has the form D[*,N]; cells whose row index is less than (N - 1) lie above
        /// the diagonal of the lower matrix and are read-only.
        /// </summary>
        /// <param name="sheet">Table's TabularDataReference</param>
        /// <param name="varInfo">Variable Info(Name, Units, Qualifier and DataType)</param>
        /// <param name="dataItr">Variable Data Iterator, contains value at current position</param>
        /// <param name="rowIndex">Row Index of the value edited on grid</param>
        /// <returns></returns>
        protected override bool IsValueCellReadOnly(ISheetInfo sheet, IVariableInfo varInfo, IVariableDataIter dataItr, int rowIndex)
        {
            // Assumes the name contains "D[*," and a closing bracket; a name of another shape
            // makes Remove or Convert.ToInt32 throw.
            string variable = "D[*,";

            string postion = varInfo.Name.Remove(varInfo.Name.IndexOf(variable), variable.Length);
            postion = postion.Remove(postion.IndexOf(']'), 1);
            // Example: "D[*,3]" becomes "3", so variableRow is 3 and rows 0 and 1 of that column
            // are read-only.
            int variableRow = Convert.ToInt32(postion);

            // Remove "D[*," and the closing bracket to get the column number N of D[*,N].
            if (((rowIndex < (variableRow - 1))))
            {
                return true;
            }

            // On and below the diagonal the base rules still decide, so those cells can be
            // read-only for other reasons.
            return base.IsValueCellReadOnly(sheet, varInfo, dataItr, rowIndex);
        }

        /// <summary>
        /// Get the cell Info for the selected row and Column.
        /// The first row keeps only the text from the last opening bracket on; cells below the
        /// diagonal get a "D" tooltip built from their row and column.
        /// </summary>
        /// <param name="row">selected row</param>
        /// <param name="column">selected column</param>
        /// <returns>cell info of row column</returns>
        public override TableCellInfo GetCellData(Row row, Column column)
        {
            TableCellInfo cellinfo = base.GetCellData(row, column);
            if(cellinfo != null && row.Index == 0)
            {
                // Assumes the header text has an opening bracket; with none, index is -1 and
                // Substring throws.
                int index = cellinfo.DisplayText.LastIndexOf('(');
                cellinfo.DisplayText = cellinfo.DisplayText.Substring(index);
            }
            // Label cells below the diagonal, and show the label when the cell has no text.
            if(cellinfo != null && (row.Index - column.Index) > 0)
            {
                // Example: row 3, column 1 gives "D3" + "2", that is "D32". Row index is used as
                // is while the column is shifted by one.
                cellinfo.ToolTipText = "D" + row.Index + (column.Index + 1);
                // Cells with no cell info are left without a label.
                if(string.IsNullOrEmpty(cellinfo.DisplayText))
                {
                    cellinfo.DisplayText = "D" + row.Index + (column.Index + 1);
                }
            }

            return cellinfo;

        }

        /// <summary>
        /// call back for validating the value with in the cell limits
        /// </summary>
        /// <param name="sheet">Table's TabularDataReference</param>
        /// <param name="varInfo">Variable Info(Name, Units, Qualifier and DataType)</param>
        /// <param name="index">Row Index of the value</param>
        /// <param name="value">Value string</param>
        /// <returns></returns>
        protected override bool IsValueAcceptable(ISheetInfo sheet, IVariableInfo varInfo, int index, string value)
        {
            return base.IsValueAcceptable(sheet, varInfo, index, value);
        }

        /// <summary>
        /// Override to set the variable's unit for column (variable). This Method     
        /// sets the unit of every variable in LowerMatrix table.
        /// It gets each variable and iterates the tabular data to convert the values to the unit
        /// respective to the variable.
        /// </summary>
        /// <param name="column">Column to set</param>
        /// <param name="value">String value to set</param>
        /// <returns>true if success, otherwise false</returns>
        protected override bool SetUnitForColumn(Column column, string value)
        {
            // Bulk mode groups the unit and value writes for every column; EndSetBulkValue still
            // runs when the method returns early.
            BeginSetBulkValue(_selectedSheet);
            try
            {

            // Set the unit for every variable of the matrix.
            foreach (Column column_to_set in GetColumns())
            {
                IVariableInfo variableInfo = GetVariableInfo(_selectedSheet, column_to_set.Index);
                ArgumentDictionary argument = new ArgumentDictionary();
                argument.Add("TabularData", TabularDataRef);
                argument.Add("SheetName", _selectedSheet.Name);
                Dictionary<string, string> parameters = Utils.GetQualifiersDictionary(_selectedSheet);
                if (parameters != null && parameters.Count > 0)
                {
                    argument.Add("SheetQualifiers", parameters);
                }
                argument.Add("VariableName", variableInfo.Name);
                parameters = Utils.GetQualifiersDictionary(variableInfo);
                if (parameters != null && parameters.Count > 0)
                {
                    argument.Add("VariableQualifiers", parameters);
                }
                argument.Add("Property", "Unit");
                argument.Add("Value", value);

                // Wait blocks until the unit is stored, before the values are read and rewritten
                // below.
                CurrentContext.AsQueryContext.InvokeAsync("SetTabularDataVariableProperty", argument).Wait();

                List<Object> rowEntries = new List<Object>();

                /*Find all data for this variable and reset the values */

                IVariableDataIter dataItr = _tabularData.GetVariableDataIter(_selectedSheet, variableInfo);
                int columnIndex = 0;

                while (dataItr.MoveNext())
                {
                    // Entries before this column's index are skipped, matching the lower-triangle
                    // layout, and the write below starts at that index.
                    if (columnIndex++ >= column_to_set.Index)
                    {

                        switch (variableInfo.DataType)
                        {
                            case DatamType.DOUBLE:
                                double value_to_set = dataItr.GetAsDouble();
                                double converted_value = value_to_set;
                                // Undefined values and values already in the target unit are
                                // passed on without conversion.
                                if (!IsUndefinedValue(value_to_set) && (dataItr.GetUnit() != value))
                                {
                                    converted_value = UnitsManager.ConvertUnit(value_to_set, dataItr.GetUnit(), value);
                                }
                                rowEntries.Add(new Quantity(converted_value, value));
                                break;
                            default:
                                // Any non-double variable stops the whole operation early.
                                return false;
                        }

                    }
                }

                if (rowEntries.Count > 0)
                {
                    List<string> variableNamesToSet = new List<string>();
                    variableNamesToSet.Add(Utils.GetUniqueName(_tabularData, _selectedSheet, variableInfo));
                    List<List<Object>> variableevalues = new List<List<Object>>();
                    variableevalues.Add(rowEntries);

                    argument.Clear();
                    argument.Add("TabularData", TabularDataRef);
                    argument.Add("SheetName", _selectedSheet.Name);
                    parameters = Utils.GetQualifiersDictionary(_selectedSheet);
                    if (parameters != null && parameters.Count > 0)
                    {
                        argument.Add("SheetQualifiers", parameters);
                    }
                    argument.Add("Variables", variableNamesToSet);
                    argument.Add("Values", variableevalues);
                    // The write starts at the column index, so the first skipped entries are left
                    // unchanged.
                    argument.Add("Index", column_to_set.Index);

                    CurrentContext.AsQueryContext.InvokeAsync("SetTabularData", argument).Wait();
                }
            }

            }
            finally
            {
                EndSetBulkValue(_selectedSheet);

                NotifyObservers(ViewModelEvent.UPDATE);
            }

            return true;
        }
    }
}
