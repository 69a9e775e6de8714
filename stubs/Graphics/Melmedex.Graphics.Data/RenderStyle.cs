// Stand-in of the host charting library (see README): the charting data model, written from the EngineeringData chart generators.
namespace Melmedex.Graphics.Data
{
    /// <summary>How a curve is drawn.</summary>
    public partial class RenderStyle
    {
        public enum Axis { X, Y, Z, PRIMARY, AxisSide, YRight }
        public enum LineStyles { None, Solid, POLYLINE, Bar, Dash, DashDot, Dashed, Dot, Invalid, Line, LineStyle_Off, Line_None, LongDash, LongDashDot, LongDashDotDot, Normal, Segments, SolidLine, Hatch, Step, All }
        public enum FillStyles { None, Bar, Fill, Fill_Off, Gradient, NoFill, Outline, Solid, Transparency, eFILLHORZ }
        public enum DotStyles { None, Solid, Circle, Triangle, CIRCLE, Diamond, Disc, DotStyle_Cross, DotStyle_SolidPlus, Ellipse, Invalid, NoDots, Plus, Simple, eSOLID }
    }
}
