// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melmedex.Utilities;

namespace Melviren.SceneGraph.Components
{
    /// <summary>The colours results are drawn with: a node a plot and a colour bar share.</summary>
    public partial class ColorMap : Nodes.Node
    {
        /// <summary>The map's settings (the map itself).</summary>
        public ColorMap Value { get { return this; } }

        /// <summary>The colours of the values below and above the range.</summary>
        public Color MinClampColor { get; set; }
        public Color MaxClampColor { get; set; }
    }

    public enum ResultsMode { Nodal, FaceVariable }
    public enum OutOfRangeResultsCullingMode { RenderMinColor, Cull, RenderClampColors }
    public enum ColorBarHAlignment { Left, Center, Right }
}
