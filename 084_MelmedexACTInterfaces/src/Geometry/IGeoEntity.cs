using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;


namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access GeoEntity data
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface IGeoEntity : IBaseGeoEntity
    {
        /// <summary>
        /// Part for this entity
        /// </summary>
        [Published]
        IGeoPart Part { get; }

        /// <summary>
        /// Geometry data for this entity
        /// </summary>
        [Published]
        IGeoData GeoData { get; }
    }
}
