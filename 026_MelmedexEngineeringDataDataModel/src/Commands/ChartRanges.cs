// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
namespace Melmedex.EngineeringData.Commands
{
    /// <summary>The x and y ranges of a chart; NaN where a range is not set (the default, automatic range).</summary>
    public class ChartRanges
    {
        public double xMin = double.NaN, xMax = double.NaN, yMin = double.NaN, yMax = double.NaN;

        public bool HasDefaultXRanges { get { return double.IsNaN(xMin) || double.IsNaN(xMax); } }
        public bool HasDefaultYRanges { get { return double.IsNaN(yMin) || double.IsNaN(yMax); } }
    }
}
