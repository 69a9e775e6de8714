using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Graphics.Entities
{
    /// <summary>
    /// A mesh or contour drawn in the 3D scene.
    /// </summary>
    [Published]
    public interface IMesh3D : IGraphicsEntity
    {
    }
}
