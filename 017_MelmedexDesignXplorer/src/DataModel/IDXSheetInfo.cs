namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Utilities.Table;
    using Melviren.TabularData;
    using Melmedex.Core.DataModel;

    /// <summary>
    /// The interface for ODM based presentation tabular sheets
    /// </summary>
    public interface IDXSheetInfo : ISheetIndexedInfo, ISheetInfo
    {
        /// <summary>
        /// Gets the entity displayed by this sheet.
        /// </summary>
        DataReference Entity { get; }

        /// <summary>
        /// Gets a value indicating whether this sheet is ReadOnly.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// Gets a value indicating whether a new row may be added.
        /// </summary>
        bool AllowAddNewRow { get; }

        /// <summary>
        /// Gets a value indicating whether a row may be removed.
        /// </summary>
        bool AllowRemoveRow { get; }

        /// <summary>
        /// Gets a value indicating whether a row may be promoted.
        /// </summary>
        bool AllowPromoteRow { get; }

        /// <summary>
        /// Gets the label of the new row.
        /// </summary>
        string AllowAddNewRowLabel { get; }

        /// <summary>
        /// Gets the number of rows in the sheet.
        /// </summary>
        int RowCount { get; }

        /// <summary>
        /// Gets the sorting method of the sheet.
        /// </summary>
        Column.ColumnSortingMethod SortingType { get; }

        /// <summary>
        /// Gets or sets the provider of the sheet data.
        /// </summary>
        DataReference Provider { get; set; }
    }

}
