namespace Melmedex.DesignXplorer.DataModel
{
    using System.Collections.Generic;
    using Melviren.TabularData;

    /// <summary>
    /// To support exporter operation: the interface for presentation tabular data.
    /// </summary>
    public interface IPresentationTabularData
    {
        /// <summary>
        /// Gets the presentation tabular data sheets
        /// </summary>
        /// <param name="tableName">The table name</param>
        /// <returns>an enumeration of tabular data sheets</returns>
        IEnumerable<ISheetInfo> GetPresentationSheets(string tableName);
    }

}
