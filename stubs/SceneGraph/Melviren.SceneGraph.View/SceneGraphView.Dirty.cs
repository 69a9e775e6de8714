// Stand-in of the scene-graph rendering library (see README): an in-memory node tree, nothing drawn.
namespace Melviren.SceneGraph.View
{
    /// <summary>The scene view is a view of the host's workspace: the host's "GraphScene" pane, which a workpage lists.</summary>
    [Melmedex.UI.Views.RegisterView("GraphScene", Melmedex.UI.Views.ViewCategory.Scene)]
    public partial class SceneGraphView : Melmedex.UI.Views.View
    {
        /// <summary>Set when the scene changed and is to be drawn again; the stand-in draws nothing.</summary>
        public bool Dirty { get; set; }
    }
}
