// Stand-in of the scene-graph rendering library (see README): an in-memory node tree, nothing drawn.
using Melviren.SceneGraph.Nodes;

namespace Melviren.SceneGraph.View
{
    /// <summary>A view that shows a scene graph: its control and the node it is bound to; nothing is drawn.</summary>
    public partial class SceneGraphView
    {
        public SceneGraphView(string name) : base(name)
        {
            Control = new Melmedex.UI.Toolkit.Control();
        }

        /// <summary>The toolkit control that holds the view.</summary>
        public new Melmedex.UI.Toolkit.Control Control
        {
            get { return (Melmedex.UI.Toolkit.Control)base.Control; }
            private set { base.Control = value; }
        }

        /// <summary>The node the view shows (null: nothing).</summary>
        public Node Bind { get; set; }
    }
}
