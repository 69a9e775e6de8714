using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities.Table;

using Melviren.TabularData;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.Material;



namespace Melmedex.EngineeringData.GUI.Models
{
    /// <summary>
    /// Coefficeint Table Model for any Response Function
    /// </summary>
    class CoefficientTableModel : EDTableModel
    {
        /// <summary>
        /// Defines ColumnIndex Column
        /// </summary>
        private Column _CoefficientIndexColumn = null;

        /// <summary>
        /// Defines Incompress Parameter Column
        /// </summary>
        private Column _IncompressParamDiColumn = null; 
         
        /// <summary>
        /// Get Instance
        /// </summary>
        /// <param name="workspace">Workspace information</param>
        /// <returns>CoefficientTableModel</returns>
        internal static CoefficientTableModel Instance(Workspace workspace)
        {
            // Returns the model attached by CreateInstance, looked up with an empty key.
            return workspace.GetCustomData<CoefficientTableModel>(String.Empty);
        }
        /// <summary>
        /// Creates instance for CoefficientTableModel
        /// </summary>
        /// <param name="workspace">Workspace information</param>
        internal static void CreateInstance(Workspace workspace)
        {
            var model = new CoefficientTableModel();
            // The view is taken from the workspace by name; if it is not a TabularView, the view
            // is left null.
            model._view = workspace.GetView("TabularDataView") as UI.Views.TabularView;
            workspace.AttachCustomData(model);
        }
        /// <summary>
        /// Paremetrized constructor
        /// </summary>
        /// <param name="tabularDataRef">Tabular Ref</param>
        /// <param name="sheet">Selected Sheet</param>
        public CoefficientTableModel(DataReference tabularDataRef, ISheetInfo sheet)
            : base(tabularDataRef, sheet)
        {

        }
        /// <summary>
        /// Defalult Constructor
        /// </summary>
        public CoefficientTableModel()
        {

        }
        /// <summary>
        /// Updates table column and restricts column to sort
        /// </summary>
        /// <returns></returns>
        public override List<Column> GetColumns()
        {
            List<Column> colList = base.GetColumns();
            // Both cached columns are cleared before scanning so a sheet without them leaves them
            // null instead of keeping columns from an earlier sheet.
            _CoefficientIndexColumn = null;
            _IncompressParamDiColumn = null;
            
            IVariableInfo varInfo;
            foreach (var column in colList)
            {
                varInfo = GetVariableInfo(_selectedSheet, column.Index);
                if (varInfo.Name == "Index i")
                {
                    _CoefficientIndexColumn = column;
                    // Sorting is turned off on the index column because its numbers come from the
                    // row position.
                    _CoefficientIndexColumn.IsSortable = false;
                }
                else if (varInfo.Name == "Incompressibility Parameter Di")
                {
                    _IncompressParamDiColumn = column;
                }
            }
            return colList;
        }
        /// <summary>
        /// Checks whether cell value is Readonly
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="varInfo"></param>
        /// <param name="dataItr"></param>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        protected override bool IsValueCellReadOnly(ISheetInfo sheet, IVariableInfo varInfo, IVariableDataIter dataItr, int rowIndex)
        {
            // Index cells are never editable, whatever the sheet.
            if (varInfo != null && varInfo.Name == "Index i")
            {
                return true;
            }
            var shElement = sheet as IVariableTable;
            // Di is locked only on the Response Function sheet; on any other sheet it stays
            // editable.
            if (shElement != null && shElement.TypeName == "Response Function")
            {
                if(varInfo != null && varInfo.Name == "Incompressibility Parameter Di")
                    return (IsVolumeTestDataAddedForResponseFunction());
            } 
            return false;
        }

        /// <summary>
        /// Get Cell data
        /// </summary>
        /// <param name="row">current row</param>
        /// <param name="column">current column</param>
        /// <returns></returns>
        public override TableCellInfo GetCellData(Row row, Column column)
        {
            TableCellInfo data = base.GetCellData(row, column);

            // Relies on GetColumns having run first; until then both cached columns are null and
            // cells pass through unchanged.
            if (_CoefficientIndexColumn != null && column.Index == _CoefficientIndexColumn.Index)
            {
                // An index is filled in only when the stored cell is empty; a value already held
                // in the data is shown as it is.
                if (String.IsNullOrEmpty(data.DisplayText))
                {
                    if (_selectedSheet.TypeName != "Glass Coefficient of Thermal Expansion" 
                        && _selectedSheet.TypeName != "Liquid Coefficient of Thermal Expansion")
                    {
                        // Other sheets number coefficients from one, so the row number is shown
                        // unchanged (row 1 shows 1).
                        data.DisplayText = row.Index.ToString();
                    }
                    else
                    {
                        // These two sheet types number coefficients from zero, so the shown index
                        // is one less than the row number (row 1 shows 0).
                        int coefficientIndex = row.Index - 1;
                        data.DisplayText = coefficientIndex.ToString();
                    }
                    // A generated index is display-only and must not be edited, since no stored
                    // value sits behind it.
                    data.Spec.Access = SpecAccess.Readonly;
                }
            }
            else if (_IncompressParamDiColumn!=null && column.Index == _IncompressParamDiColumn.Index && 
                _selectedSheet.TypeName == "Response Function" &&
                IsVolumeTestDataAddedForResponseFunction())
            {
                // Di stays locked on the Response Function sheet whenever volumetric test data holds
                // a positive first value, matching the read-only check used for editing.
                data.Spec.Access = SpecAccess.Readonly;
            }
            return data;
        }
        /// <summary>
        /// Checks whether Volume Test data is added for the response function.
        /// </summary>
        private bool IsVolumeTestDataAddedForResponseFunction()
        {
            //Find the material that owns current data.
            IMaterial mat = CurrentContext.AsQueryContext.Project.TryBind<IMaterial>(OwnerMaterial);

            // With no owning material bound, the data is taken as absent and nothing is locked.
            if (mat != null)
            {
                //Get Response Function.
                IMaterialProperty responseFunction = mat.GetPropertyByType("Response Function");

                //Get Volumetric Test Data
                IMaterialProperty volumetricTestDataProp = mat.GetPropertyByType("Volumetric Test Data");

                // Both the Response Function and the Volumetric Test Data properties must exist on
                // the material before the experimental data is examined.
                if (responseFunction != null && volumetricTestDataProp != null)
                {
                    //Get experimental Presure Volume Data
                    IMaterialPropertyData pvExpData = responseFunction.
                        GetMaterialPropertyDataByType("Experimental Data", null, null);

                    if (pvExpData != null)
                    {
                        //Check for Volume Test Data
                        IDataVariable volumetricVarData = pvExpData.
                            GetVariableByType("Volumetric Test Data");

                        // Only the first datum is checked; the data counts as added only when that
                        // value is greater than zero.
                        IDatum varDatum = volumetricVarData != null ? volumetricVarData.GetDatum(0, false) : null;

                        // A missing or zero first datum counts as no volumetric data, so Di stays
                        // editable.
                        if (varDatum != null && varDatum.Value > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
