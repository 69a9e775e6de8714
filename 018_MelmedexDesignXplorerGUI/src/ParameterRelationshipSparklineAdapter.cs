/*
 * Feeds a sparkline chart with two curves taken from a relationship that also exposes monitoring
 * chart data. The constructor reads the y-value lists for curve 0 and curve 1 once and creates one
 * curve descriptor for each of them. Each enumeration of Curves then rebuilds each curve's points
 * from those lists, using the point index as x. If the relationship is null, has no monitoring
 * data, or does not have exactly two curves, no curves are created and Curves yields nothing.
 */
using System.Collections.Generic;

using Melmedex.Core.Commands;

using Melviren.ComponentSystem;

using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.Interop;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// An adapter of the sparkline data provider interface for parameter relationship
    /// </summary>
    public class ParameterRelationshipSparklineAdapter : ISparklineDataProvider
    {
        /// <summary>
        /// Holds either zero or two curves; the curve at index 0 pairs with _yValues1 and the curve
        /// at index 1 with _yValues2.
        /// </summary>
        private readonly List<SparklineCurve> _curves = new List<SparklineCurve>(2);
        private readonly IListCpp _yValues1;
        private readonly IListCpp _yValues2;

        /// <summary>
        /// Constructor
        /// </summary>
        public ParameterRelationshipSparklineAdapter(IQueryContext context, ISupportSparkline relationship)
        {
            // With a null relationship, Identifier, Limits and Targets all stay null.
            if (relationship != null)
            {
                Identifier = relationship.Identifier;
                Limits = new Dictionary<SparklineLimitTypes, float>();
                Targets = new List<float>();

                _yValues1 = null;
                _yValues2 = null;
                IMonitoringChartData monitoring = relationship as IMonitoringChartData;
                if (monitoring != null)
                {
                    // Any curve count other than 2 leaves _curves empty, so CurveCount is 0.
                    if (monitoring.GetNbCurves() == 2)
                    {
                        // Only the Second item of each returned pair is kept, as the y values of
                        // that curve.
                        var data1 = monitoring.GetData(context, 0);
                        _yValues1 = data1.Second;
                        var data2 = monitoring.GetData(context, 1);
                        _yValues2 = data2.Second;

                        _curves.Add(new SparklineCurve(SparklineLineStyles.LeftExpression)
                        {
                            ConstantValue =
                                monitoring.IsConstantCurve(0)
                        });
                        _curves.Add(new SparklineCurve(SparklineLineStyles.RightExpression)
                        {
                            ConstantValue =
                                monitoring.IsConstantCurve(1)
                        });
                    }
                }
            }
        }

        /// <summary>
        /// The identifier of the object
        /// </summary>
        public string Identifier { get; private set; }

        /// <summary>
        /// The chart limits
        /// </summary>
        public Dictionary<SparklineLimitTypes, float> Limits { get; private set; }

        /// <summary>
        /// The chart targets
        /// </summary>
        public IList<float> Targets { get; private set; }

        /// <summary>
        /// Return the number of curve
        /// </summary>
        public int CurveCount { get { return _curves.Count; } }

        /// <summary>
        /// Return the curves
        /// </summary>
        public IEnumerable<SparklineCurve> Curves
        {
            // Points are recomputed on every enumeration, so a later change in the held value
            // lists shows up on the next pass.
            get
            {
                for (int i = 0; i < _curves.Count; ++i)
                {
                    RefreshCurve((i == 0 ? _yValues1 : _yValues2), _curves[i]);
                    yield return _curves[i];
                }
            }
        }

        private void RefreshCurve(IListCpp yValues, SparklineCurve curve)
        {
            // Example: y values [2.5, 4.0] give the points (0, 2.5) and (1, 4.0); an empty list
            // gives an empty point list.
            int count = yValues.Count;
            if (count == 0)
                curve.Points = new List<Pair<float, float>>();
            else
            {
                List<Pair<float, float>> points = new List<Pair<float, float>>(count);
                for (int i = 0; i < count; ++i)
                {
                    var yValue = yValues[i];
                    // Each element is converted to double first and then narrowed to float for the
                    // point.
                    var yValueDouble = (double)yValue;
                    points.Add( new Pair<float,float>((float)i, (float)yValueDouble));
                }
                curve.Points = points;
            }
        }
    }
}
