// Stand-in of the host charting library (see README): the charting data model, written from the EngineeringData chart generators.
namespace Melmedex.Graphics.Data
{
    /// <summary>How a curve is drawn.</summary>
    public partial class RenderStyle
    {
        public enum Axis { X, Y, Z, PRIMARY }
        public enum LineStyles { None, Solid, POLYLINE }
        public enum DotStyles { None, Solid, Circle, Triangle, CIRCLE }
    }
}
