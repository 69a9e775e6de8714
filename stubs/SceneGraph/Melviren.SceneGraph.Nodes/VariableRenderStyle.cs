// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melviren.SceneGraph.Components;

namespace Melviren.SceneGraph.Nodes
{
    /// <summary>How a curve is drawn: line, fill, symbols and colours.</summary>
    public partial class VariableRenderStyle : Node
    {
        private readonly ColorMap colorMap = new ColorMap();
        private readonly LineStyle line = new LineStyle();
        private readonly FillStyle fill = new FillStyle();
        private readonly SymbolStyle symbol = new SymbolStyle();

        public VariableStyle Style { get; set; }
        public ColorMap ColorMap { get { return colorMap; } }
        public LineStyle Line { get { return line; } }
        public FillStyle Fill { get { return fill; } }
        public SymbolStyle Symbol { get { return symbol; } }
    }
}
