// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using System.Collections.Generic;
using Melmedex.Utilities;

namespace Melviren.SceneGraph.Components
{
    public enum LogBase { None, Linear, Log10, Ln, Base10 = Log10, BaseE = Ln, NONE = None, TEN = Log10 }
    public enum Orientation { Horizontal, Vertical }
    public enum AxisPair { BottomLeft, TopLeft, BottomRight, TopRight, Bottom_Left = BottomLeft, Bottom_Right = BottomRight }
    public enum VariableStyle { Line, Symbol, LineSymbol, Area, Step, Spline, Column }
    public enum LinePattern { None, Plain, Solid, Dashed, Dotted }
    public enum FillPattern { None, Solid }
    public enum PointPattern { None, SolidCircle, Circle, Square, XCross }

    public partial class ColorMap { public IEnumerable<Color> Colors { get; set; } }
    public partial class LineStyle { public LinePattern Style { get; set; } public float Width { get; set; } public bool AntiAlias { get; set; } }
    public partial class GridStyle { public Color Color { get; set; } }
    public partial class FillStyle { public FillPattern Style { get; set; } }
    public partial class SymbolStyle { public PointPattern Style { get; set; } public uint Size { get; set; } }
}
