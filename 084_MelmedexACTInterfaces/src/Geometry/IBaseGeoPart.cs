using System.Collections.Generic;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access GeoPart data
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface IBaseGeoPart : IBaseGeoBodyOrPart, IBaseGeoEntity
    {
        /// <summary>
        /// Part name
        /// </summary>
        [Published]
        string Name { get; }

        /// <summary>
        /// Part Bodies
        /// </summary>
        [Published]
        IList<IBaseGeoBody> Bodies { get; }
    }
}
