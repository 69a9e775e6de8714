namespace Melmedex.DesignXplorer.DataModel
{
    using Melviren.ComponentSystem;
    using Melviren.TabularData;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Utilities;

    /// <summary>
    /// The interface for ODM based presentation tabular data
    /// </summary>
    public interface IDXTabularData : ITabularData
    {
        /// <summary>
        /// Number of sheets in this tabular data.
        /// </summary>
        new int SheetCount { get; }

        /// <summary>
        /// Adds the specified tabular sheet to this tabular data.
        /// </summary>
        /// <param name="sheet">The tabular sheet to be added.</param>
        void AddSheet(ISheetInfo sheet);

        /// <summary>
        /// Adds the specified tabular variable to specified sheet in this tabular data.
        /// </summary>
        /// <param name="sheet">The tabular sheet to used when adding the variable.</param>
        /// <param name="var">The tabular variable to be added.</param>
        /// <exception cref="Melmedex.Utilities.MelmedexException">Sheet does not exist in the tabular data.</exception>
        void AddVariable(ISheetInfo sheet, IVariableInfo var);

        /// <summary>
        /// Clears all tabular sheet variables, but does not remove tabular sheets.
        /// </summary>
        void ClearSheetVariables();

        /// <summary>
        /// Clears all tabular sheets, and update count.
        /// </summary>
        void ClearTabularData();

        /// <summary>
        /// Get the variable count of the specified sheet.
        /// </summary>
        /// <param name="sheet">tabular sheet to be queried</param>
        /// <returns>the variable count of the specified sheet</returns>
        /// <exception cref="Melmedex.Utilities.MelmedexException">Sheet does not exist in the tabular data.</exception>
        int GetVariableCount(ISheetInfo sheet);
    }

}
