namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using System.Linq;
    using Melmedex.Core.Commands;
    using Melmedex.DesignXplorer.API.Optimization;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.Utilities;

    /// <summary>
    /// Interface IMonitoringChartData that defines the shared behaviour for OptimizationMonitoringChart and MetaModelMonitoringChart.
    /// </summary>
    public interface IMonitoringChartData
    {
        /// <summary>
        /// Initializes this IMonitoringChartData with monitored data from the Optimization Engine.
        /// </summary>
        void Init();

        /// <summary>
        /// Gets the data referred by this IMonitoringChartData.
        /// </summary>
        /// <param name="context">
        /// The Query Context.
        /// </param>
        /// <param name="idxCurve">
        /// Index of the curve to retreived.
        /// </param>
        /// <returns>
        /// data.
        /// </returns>
        Pair<Melviren.ComponentSystem.IListCpp, Melviren.ComponentSystem.IListCpp> GetData(IQueryContext context, int idxCurve);

        /// <summary>
        /// Gets the label referred by this IMonitoringChartData.
        /// </summary>
        /// <param name="idxCurve">
        /// Index of the data I want the label.
        /// </param>
        /// <returns>
        /// label.
        /// </returns>
        string GetLabel(int idxCurve);

        /// <summary>
        /// Gets the type referred by this IMonitoringChartData.
        /// </summary>
        /// <param name="idxCurve">
        /// Index of the data I want the type from.
        /// </param>
        /// <returns>
        /// type.
        /// </returns>
        enumCurveType GetCurveType(int idxCurve);

        /// <summary>
        /// Gets the label of a group.
        /// </summary>
        /// <param name="idxGroup">The index.</param>
        /// <returns>
        /// group label.
        /// </returns>
        string GetGroupLabel(int idxGroup);

        /// <summary>
        /// Gets the number of curves in this IMonitoringChartData.
        /// </summary>
        /// <returns>
        /// nb curves.
        /// </returns>
        int GetNbCurves();
        
        /// <summary>
        /// Gets the 'Feasible' curve.
        /// </summary>       
        Melviren.ComponentSystem.IListCpp GetIdxFeasibility();

        /// <summary>
        /// Gets the number of groups in this IMonitoringChartData.
        /// </summary>
        /// <returns>
        /// The nb of groups.
        /// </returns>
        int GetNbGroup();

        /// <summary>
        /// Gets the number of curves in a particular group.
        /// </summary>
        /// <param name="idxGroup">
        /// The idx Group.
        /// </param>
        /// <returns>
        /// The number of curves.
        /// </returns>
        int GetNbCurvesInCurrentGroup(int idxGroup);

        /// <summary>
        /// Gets an unit of a curve.
        /// </summary>
        /// <param name="context">A query context in which to execute the command.</param>
        /// <param name="idxCurve">The curve index.</param>
        /// <returns>The unit.</returns>
        string GetUnit(IQueryContext context, int idxCurve);

        /// <summary>
        /// Gets a quantity name of a curve.
        /// </summary>
        /// <param name="context">A query context in which to execute the command.</param>
        /// <param name="idxCurve">The curve index.</param>
        /// <returns>The quantity name.</returns>
        string GetQuantity(IQueryContext context, int idxCurve);

        /// <summary>
        /// Gets the axis label for criteria.
        /// </summary>
        /// <param name="chartAxes">The chart axes.</param>
        /// <returns>Axis default title for XAxis, YAxis is everything for criteria.</returns>
        string GetAxisLabel(ChartAxes chartAxes);

        /// <summary>
        /// Determines whether the curve is a constant.
        /// </summary>
        /// <param name="idxCurve">idCurve.</param>
        /// <returns><c>true</c> if curve is a constant value <c>false</c> otherwise.</returns>
        bool IsConstantCurve(int idxCurve);
    }

}
