// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.Graphics.Data;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>The chart of one source key: its curves by title, the generated data they show, labels and ranges.</summary>
    public class GraphGeneratorRegistry
    {
        private readonly List<KeyValuePair<string, DataReference>> _curves = new List<KeyValuePair<string, DataReference>>();
        private readonly Dictionary<DataReference, Quantity> _uniqueFilters = new Dictionary<DataReference, Quantity>();

        public DataReference Chart { get; private set; }

        /// <summary>The generated property whose variables the curves show.</summary>
        public DataReference ChartableDataReference { get; set; }

        public string xAxisLabel = string.Empty;
        public string yAxisLabel = string.Empty;
        public string Title = string.Empty;

        /// <summary>The ranges the user set on the axes; generators compute their curves over them.</summary>
        public ChartRanges UserRanges { get; private set; } = new ChartRanges();

        /// <summary>The ranges of the charted data, as last computed.</summary>
        public ChartRanges EDChartRanges { get; private set; } = new ChartRanges();

        public void SetChart(IProtectedContext context, DataReference chart)
        {
            if (!Equals(Chart, chart))
                _curves.Clear();
            Chart = chart;
        }

        public DataReference GetAssociatedChartCurve(string title)
        {
            return _curves.Where(c => c.Key == title).Select(c => c.Value).FirstOrDefault();
        }

        public void AddAssociatedChartCurve(string title, DataReference curve)
        {
            RemoveAssociatedChartCurve(title);
            _curves.Add(new KeyValuePair<string, DataReference>(title, curve));
        }

        public List<KeyValuePair<string, DataReference>> GetAssociatedChartCurves()
        {
            return new List<KeyValuePair<string, DataReference>>(_curves);
        }

        public void RemoveAssociatedChartCurve(string title)
        {
            _curves.RemoveAll(c => c.Key == title);
        }

        /// <summary>Points an existing curve at other x and y variables.</summary>
        public void SetCurveXYVariables(IProtectedContext context, DataReference curve, DataReference x, DataReference y)
        {
            VariableXY xy = context.Project.Bind<VariableXY>(curve);
            xy.XVariable = x;
            xy.YVariable = y;
        }

        /// <summary>The independent value a curve of grouped data is drawn for.</summary>
        public void SetCurveUniqueFilter(DataReference curve, Quantity value)
        {
            _uniqueFilters[curve] = value;
        }

        public Quantity GetCurveUniqueFilter(DataReference curve)
        {
            Quantity value;
            return _uniqueFilters.TryGetValue(curve, out value) ? value : null;
        }

        /// <summary>Forgets the curves' filters before the curves are registered again.</summary>
        public void ClearFlagMap()
        {
            _uniqueFilters.Clear();
        }

        /// <summary>Takes the ranges of the chart's axes that are not scaled automatically as the user's ranges.</summary>
        public void CheckAndSetUserRanges(IProtectedContext context, ChartXY chart)
        {
            AxisContinuous x = context.Project.TryBind<AxisContinuous>(chart.XAxis);
            AxisContinuous y = context.Project.TryBind<AxisContinuous>(chart.YAxis);
            if (x != null && !x.AutoScale)
            {
                UserRanges.xMin = x.RangeMin;
                UserRanges.xMax = x.RangeMax;
            }
            if (y != null && !y.AutoScale)
            {
                UserRanges.yMin = y.RangeMin;
                UserRanges.yMax = y.RangeMax;
            }
        }

        public void ResetXRanges()
        {
            UserRanges.xMin = UserRanges.xMax = double.NaN;
        }

        public void ResetYRanges()
        {
            UserRanges.yMin = UserRanges.yMax = double.NaN;
        }
    }
}
