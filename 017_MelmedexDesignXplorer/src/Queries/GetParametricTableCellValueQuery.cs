using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary createdVersion="18.2">
    /// <para>
    /// Get the Value of a ParametricTable's cell.
    /// An exception is thrown if the entity is not found. 
    /// </para>
    ///
    /// <example>
    /// <para>
    /// The following example shows how the user can get the value of the ParametricTable's cell [0,3].
    /// </para>
	/// <code>
    ///     system1 = GetSystem(Name="RSO")
    ///     designofExperiment1 = system1.GetContainer(ComponentName="Design of Experiment")
    ///     dOEModel1 = designofExperiment1.GetModel()
    ///     parametricTable = dOEModel1.GetParametricTable(Name="DesignPoints")
    ///     cellValue = parametricTable.GetCellValue(RowIndex=0,ColumnIndex=3)
    /// </code>
    /// </example>
    /// </summary>
    [QueryAttribute(
        "GetParametricTableCellValue",
        Namespace = "Parameters",
        Exposure = ExposureLevel.All)]
    [DataEntityMethodForJournaling(
        "Melmedex.DesignXplorer.Commands.Addin:Evaluate",
        "ParametricTable", 
        "GetCellValue")]
    public class GetParametricTableCellValueQuery : IQuery
    {
        /// <summary>
        /// DataReference of the ParametricTable to query.
        /// </summary>
        [Parameter]
        public DataReference ParametricTable;
        
        /// <summary>
        /// RowIndex (zero-based) of the cell.
        /// </summary>
        [Parameter]
        public int RowIndex;
        
        /// <summary>
        /// ColumnIndex (zero-based) of the cell.
        /// </summary>
        [Parameter]
        public int ColumnIndex;
        
        /// <summary>
        /// The value of the cell.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output <string> CellValue;
        
        /// <summary>
        /// Reads one cell as text at zero-based RowIndex and ColumnIndex of the referenced table.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // The reference type is checked before the helper is built, so a reference to some
            // other entity is rejected with an argument error naming the ParametricTable
            // parameter.
            if (this.ParametricTable.Type != "ParametricTable")
                throw new ArgumentException("Invalid data reference", "ParametricTable");

            ParametricTableCommandsHelper help =
                new ParametricTableCommandsHelper(context, this.ParametricTable);

            // Indices are zero-based, so valid rows run from 0 to DimRow - 1; with DimRow of 5,
            // row 5 is rejected. An empty table rejects every row.
            if (this.RowIndex < 0 || this.RowIndex >= help.DimRow)
                throw new ArgumentOutOfRangeException(Melmedex.Core.Locale.Message.Format(
                    "Cannot find specified row {0}.",
                    RowIndex.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            
            // Columns follow the same rule against DimCol, checked only after the row is known to
            // be valid.
            if (this.ColumnIndex < 0 || this.ColumnIndex >= help.DimCol)
                throw new ArgumentOutOfRangeException(Melmedex.Core.Locale.Message.Format(
                    "Cannot find specified column {0}.",
                    ColumnIndex.ToString(System.Globalization.CultureInfo.InvariantCulture)));

            string cellValue;
            // Any failure while reading the cell is logged and then passed on to the caller, so a
            // read error is never reported as an empty cell.
            try
            {
                cellValue = help.GetCellValue(context, this.RowIndex, this.ColumnIndex);
            }
            catch (Exception ex)
            {
                TraceWriter.WriteLine("GetParametricTableCellValueQuery: {0}", ex.ToString());
                throw;
            }
            // CellValue may be null when the caller does not bind a return value, so the result is
            // set only if an output is present.
            Output.SetIfNotNull(this.CellValue, cellValue);
        }
    }
}
