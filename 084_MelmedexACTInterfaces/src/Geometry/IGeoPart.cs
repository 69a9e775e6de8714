using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// A part of a geometry assembly.
    /// </summary>
    [Published]
    public interface IGeoPart : IGeoEntity, IBaseGeoPart
    {
    }
}
