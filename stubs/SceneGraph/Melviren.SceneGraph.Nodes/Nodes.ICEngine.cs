// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melviren.SceneGraph.Components;

namespace Melviren.SceneGraph.Nodes
{
    public partial class NodeFactory
    {
        public T Create<T>(VariableRenderStyle copyOf) where T : VariableRenderStyle, new()
        {
            T copy = new T { Style = copyOf.Style, Name = copyOf.Name };
            copy.Line.Color = copyOf.Line.Color;
            copy.Line.Style = copyOf.Line.Style;
            copy.Line.Width = copyOf.Line.Width;
            copy.Fill.Style = copyOf.Fill.Style;
            copy.Symbol.Style = copyOf.Symbol.Style;
            copy.Symbol.Size = copyOf.Symbol.Size;
            return copy;
        }
    }

    public partial class VariableXY { public bool Pickable { get; set; } = true; }

    public partial class ChartXY
    {
        private readonly TextStyle text = new TextStyle();
        public TextStyle Text { get { return text; } }
    }

    public partial class AxisContinuous
    {
        private readonly ColorStyle color = new ColorStyle();
        public ColorStyle Color { get { return color; } }
    }

    public partial class Legend { public BarSide BarSide { get; set; } }
}
