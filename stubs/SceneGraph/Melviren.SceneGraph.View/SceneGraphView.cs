// Stand-in of the scene-graph rendering library (see README): an in-memory node tree, nothing drawn.
using Melviren.SceneGraph.Nodes;

namespace Melviren.SceneGraph.View
{
    /// <summary>A view that shows a scene graph: its control and the node it is bound to; nothing is drawn.</summary>
    public partial class SceneGraphView
    {
        public SceneGraphView(string name)
        {
            Name = name;
            Control = new Melmedex.UI.Toolkit.Control();
        }

        public string Name { get; private set; }

        /// <summary>The toolkit control that holds the view.</summary>
        public Melmedex.UI.Toolkit.Control Control { get; private set; }

        /// <summary>The node the view shows (null: nothing).</summary>
        public Node Bind { get; set; }
    }
}
