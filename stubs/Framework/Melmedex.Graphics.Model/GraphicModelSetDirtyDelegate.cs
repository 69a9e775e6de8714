// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Graphics.Model
{
    /// <summary>Tells a view that a graphic model changed and must be drawn again.</summary>
    public delegate void GraphicModelSetDirtyDelegate();
}
