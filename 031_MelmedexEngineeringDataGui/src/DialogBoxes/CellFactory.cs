namespace Melmedex.EngineeringData.GUI.DialogBoxes
{
    using Melmedex.UI.Toolkit;

    /// <summary>
    /// Represents a factory class for creating grid view cells.
    /// </summary>
    /// <typeparam name="T">Type of inputted object.</typeparam>
    internal interface ICellFactory<in T> where T : class
    {
        /// <summary>
        /// Gets the width for the cell.
        /// </summary>
        int Width { get; }

        /// <summary>
        /// Gets the index for the cell.
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Gets the row header name.
        /// </summary>
        string RowHeaderName { get; }

        /// <summary>
        /// Gets the column header name.
        /// </summary>
        string ColumnHeaderName { get; }

        /// <summary>
        /// Creates the cell.
        /// </summary>
        /// <param name="data">Data passed into the cell factory.</param>
        /// <param name="row">Grid view row owning the cell.</param>
        /// <param name="column">Grid view column owning the cell.</param>
        /// <returns>A grid view cell.</returns>
        GridViewCell CreateCell(T data, GridViewRow row, GridViewColumn column);
    }

    /// <summary>
    /// Represents a factory class for creating grid view cells.
    /// </summary>
    /// <typeparam name="T">Type of inputted object.</typeparam>
    internal interface ICellsFactory<in T> where T : class
    {
        /// <summary>
        /// Sets the header cells on the grid view.
        /// </summary>
        /// <param name="view">Grid view instance.</param>
        void SetHeaderCells(GridView view);

        /// <summary>
        /// Creates the header cells on the grid view.
        /// </summary>
        /// <param name="view">Grid view instance.</param>
        void CreateHeaderCells(GridView view);

        /// <summary>
        /// Creates the cells on the grid view from an inputted object.
        /// </summary>
        /// <param name="view">Grid view instance.</param>
        /// <param name="data">Data passed into the cell factory.</param>
        void CreateCells(GridView view, T data);
    }

    /// <summary>
    /// Represents a validatable cell.
    /// </summary>
    internal interface IValidatableCell
    {
        /// <summary>
        /// Gets the valid color for the cell.
        /// </summary>
        Melmedex.Utilities.Color ValidColor { get; }

        /// <summary>
        /// Gets the validation error message base (without specific reason) for the cell.
        /// </summary>
        string ValidationErrorMessageBase { get; }

        /// <summary>
        /// Validates the cell value.
        /// </summary>
        /// <returns>The validation result.</returns>
        ValidationObject Validate();

        /// <summary>
        /// Validates the cell value, sets the cell color, and returns the validation result.
        /// </summary>
        /// <returns>The validation result.</returns>
        ValidationObject ValidateAndSetColor();
    }

    /// <summary>
    /// Represents a cell able to capture events for when its sibling cell row or column has been changed.
    /// </summary>
    internal interface ICustomCell
    {
        /// <summary>
        /// The cell pass in is sibling to this cell for its row changing.
        /// </summary>
        /// <param name="cell">Cell from the same row as this cell.</param>
        void RowChanged(GridViewCell cell);

        /// <summary>
        /// The cell passed in is sibling to this cell for its column changing.
        /// </summary>
        /// <param name="cell">Cell from the same column as this cell.</param>
        void ColumnChanged(GridViewCell cell);
    }

    /// <summary>
    /// Represents a cell that must be checked for uniqueness.
    /// </summary>
    internal interface IUniqueCell : IValidatableCell
    {
        /// <summary>
        /// Message shown when the value repeats another in the same column.
        /// </summary>
        string ColumnDuplicateErrorMessage { get; set; }

        /// <summary>
        /// Message shown when the value repeats another in the same row.
        /// </summary>
        string RowDuplicateErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this cell has a row duplicate.
        /// </summary>
        bool IsRowDuplicate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this cell has a column duplicate.
        /// </summary>
        bool IsColumnDuplicate { get; set; }

        /// <summary>
        /// When true this cell is left out of duplicate checks.
        /// </summary>
        bool Ignore { get; }

        /// <summary>
        /// Whether values must be unique across the row.
        /// </summary>
        bool RowUnique { get; }

        /// <summary>
        /// Whether values must be unique down the column.
        /// </summary>
        bool ColumnUnique { get; }
    }
}
