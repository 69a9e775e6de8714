using System.Collections.Generic;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Interfaces.DataModel
{
    /// <summary>
    /// Backend data model for analysis settings.
    /// </summary>
    public interface IAnalysisDataModel
    {
        /// <summary>
        /// Analysis Names.
        /// </summary>
        [Published]
        IList<string> AnalysisNames { get; }

        /// <summary>
        /// Analysis List.
        /// </summary>
        [Published]
        IList<IAnalysis> AnalysisList { get; }

        /// <summary>
        /// Get Analysis By Name.
        /// </summary>
        /// <param name="name">Name of Analysis.</param>
        /// <returns>Analysis.</returns>
        [Published]
        IAnalysis AnalysisByName(string name);

        /// <summary>
        /// Get Analysis By Id.
        /// </summary>
        /// <param name="id">Id of Analysis.</param>
        /// <returns>Analysis.</returns>
        [Published]
        IAnalysis AnalysisById(int id);

        /// <summary>
        /// Get the current consistent unit system for a quantity name including special units such as wave count.
        /// </summary>
        /// <param name="quantityName">Quantity name of units</param>
        [Published]
        string CurrentConsistentUnitFromQuantityName(string quantityName);

        /// <summary>
        /// List of ISelectionInfo with SelectionType = WorksheetSpecific that represent components (rather than concepts).
        /// </summary>
        IList<ISelectionInfo> Components { get; }

        /// <summary>
        /// Find component ISelectionInfo with SelectionType = WorksheetSpecific by Id.
        /// </summary>
        /// <param name="id">Id of the component.</param>
        /// <returns>ISelectionInfo component.</returns>
        ISelectionInfo ComponentById(int id);
    }
}
