// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melmedex.Utilities;
using Melviren.SceneGraph.Properties;

namespace Melviren.SceneGraph.Nodes
{
    /// <summary>A region of the view holding the nodes drawn in it.</summary>
    public partial class Viewport : Node
    {
        public Color Border { get; set; }
        public Color Background { get; set; }
        public RelativeViewport Dimensions { get; set; }
        public bool Movable { get; set; }
        public bool Resizable { get; set; }
        public bool AllowProjectionChange { get; set; }
        public bool SnapToParent { get; set; }
    }
}
