// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
namespace Melviren.SceneGraph.Nodes
{
    /// <summary>Tells a view that a graphic model changed and must be drawn again.</summary>
    public delegate void GraphicModelSetDirtyDelegate();
}
