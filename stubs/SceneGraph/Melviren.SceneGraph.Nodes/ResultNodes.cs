// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Properties;

namespace Melviren.SceneGraph.Nodes
{
    /// <summary>The range of results a colour map spans.</summary>
    public partial class ResultRange : Node
    {
        public Quantity<MinMax<double>> Value { get; set; }
    }

    /// <summary>The legend of a colour map over a result range.</summary>
    public partial class ColorBar : Node
    {
        private readonly TextStyle textStyle = new TextStyle();
        public ColorMap ColorMap { get; set; }
        public ResultRange Range { get; set; }
        public Orientation Orientation { get; set; }
        public ColorBarHAlignment HAlignment { get; set; }
        public bool Lockable { get; set; }
        public bool EditableColors { get; set; }
        public TextStyle TextStyle { get { return textStyle; } }
    }

    public partial class SurfacePlot
    {
        public ResultRange ColorRange { get; set; }
        public ColorMap ColorMap { get; set; }
        public OutOfRangeResultsCullingMode OutOfRangeResultsCullingMode { get; set; }
        public ResultsMode ResultsMode { get; set; }
    }

    public partial class Viewport
    {
        public bool AlwaysShowTitlebar { get; set; }
    }
}
