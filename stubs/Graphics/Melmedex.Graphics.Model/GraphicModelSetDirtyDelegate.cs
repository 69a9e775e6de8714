// Stand-in of the host charting library (see README): written from the EngineeringData chart controller.
namespace Melmedex.Graphics.Model
{
    /// <summary>Raised by a graphics model whose scenes must be redrawn.</summary>
    public delegate void GraphicModelSetDirtyDelegate();
}
