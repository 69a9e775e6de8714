// Stand-in of the host charting library (see README): written from its callers.
namespace Melmedex.Graphics.Controller
{
    /// <summary>Identifies a position on a chart: its coordinates.</summary>
    public class PositionQualifier : IQualifier
    {
        public PositionQualifier(params double[] position) { Position = position; }

        public double[] Position { get; private set; }
    }
}
