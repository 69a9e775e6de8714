using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access base entity data
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface IBaseGeoEntity
    {
        /// <summary>
        /// Entity ID
        /// </summary>
        [Published]
        int Id { get; }

        /// <summary>
        /// Entity type
        /// </summary>
        [Published]
        GeoCellTypeEnum Type { get; }

        /// <summary>
        /// Bounding box for the entity
        /// </summary>
        [Published]
        double[] GetBoundingBox();
    }
}
