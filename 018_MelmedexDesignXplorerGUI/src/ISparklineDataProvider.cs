using System.Collections.Generic;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Identifies the possible line styles when
    /// drawing a sparkline object 
    /// </summary>
    public enum SparklineLineStyles
    {
        /// <summary>
        /// Each curve segment is drawn in one of these styles; the drawer chooses pen and colour
        /// from it.
        /// </summary>
        History,
        Limit,
        Target,
        Feasible,
        Unfeasible,        
        LeftExpression,
        RightExpression
    }

    /// <summary>
    /// Identifies the types of limits that can be
    /// applied to a data curve
    /// </summary>
    public enum SparklineLimitTypes
    {
        /// <summary>
        /// Keys for ISparklineDataProvider.Limits, so a provider has at most one value of each
        /// kind.
        /// </summary>
        LessThan,
        GreaterThan,
        NearThan
    }

    /// <summary>
    /// Identifies the interface that a class must implement
    /// to provide drawing data for a sparkline
    /// </summary>
    public interface ISparklineDataProvider
    {
        /// <summary>
        /// Identifies the parameter/response/coordinate identifier 
        /// that is being managed by this provider
        /// </summary>
        string Identifier { get; }
        
        /// <summary>
        /// Dictionary identifying the respective limits based on the SparklineLimitTypes
        /// </summary>
        Dictionary<SparklineLimitTypes, float> Limits { get; }

        /// <summary>
        /// Identifies an array of target values for the provided identifier
        /// </summary>
        IList<float> Targets { get; }

        /// <summary>
        /// Returns the number of curves that are being managed by this data provider
        /// </summary>
        int CurveCount { get; }
        
        /// <summary>
        /// Iterator for curves managed by this data provider
        /// </summary>
        IEnumerable<SparklineCurve> Curves { get; }
    }
}
