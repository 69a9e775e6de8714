// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melmedex.Utilities;

namespace Melviren.SceneGraph.Components
{
    public enum BarSide { Left, Right, Top, Bottom }
    public enum SizeDefinition { Relative, Absolute }
    public enum VerticalEdge { Left, Right }
    public enum HorizontalEdge { Bottom, Top }

    /// <summary>Text sizes in points.</summary>
    public static partial class PointSize
    {
        public const float Title = 14f;
        public const float Label = 10f;
    }

    public partial class LineStyle { public Color Color { get; set; } }

    /// <summary>The colour of an axis line.</summary>
    public partial class ColorStyle { public Color Color { get; set; } }

    public partial class TextStyle
    {
        public Color Color { get; set; }
        public float Size { get; set; }
    }
}
