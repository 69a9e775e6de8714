using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Interface describing a worksheet
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface IWorksheet
    {
        /// <summary>
        /// Add row to the worksheet
        /// </summary>
        /// <returns>Integer representing row index</returns>
        int AddRow();

        /// <summary>
        /// Remove row with specified index from the worksheet
        /// If Index is out of bounds nothing happens
        /// </summary>
        /// <param name="index">Index of the row to be deleted</param>
        void DeleteRow(int index);

        /// <summary>
        /// Get the number of rows in the worksheet
        /// </summary>
        /// <returns>Number of rows in the worksheet</returns>
        int RowCount { get; }
    }
}
