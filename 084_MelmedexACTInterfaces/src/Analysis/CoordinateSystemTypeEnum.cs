using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Analysis
{
    /// <summary>
    /// The kind of a coordinate system.
    /// </summary>
    [Published]
    public enum CoordinateSystemTypeEnum
    {
        [Published]
        Cartesian,

        [Published]
        Cylindrical,

        [Published]
        Spherical
    }
}
