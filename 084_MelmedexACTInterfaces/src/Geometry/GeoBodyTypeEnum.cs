using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Enum values describing GeoBody types.
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    public enum GeoBodyTypeEnum
    {
        /// <summary>
        /// Unknown body type.
        /// </summary>
        [Published]
        GeoBodyUnknown = 0,

        /// <summary>
        /// Wire body type.
        /// </summary>
        [Published]
        GeoBodyWire,

        /// <summary>
        /// Sheet body type.
        /// </summary>
        [Published]
        GeoBodySheet,

        /// <summary>
        /// Solid body type.
        /// </summary>
        [Published]
        GeoBodySolid,
        Beam,
    }
}
