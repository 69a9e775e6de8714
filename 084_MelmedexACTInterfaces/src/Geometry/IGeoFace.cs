using Melmedex.Utilities.Sdk;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.System;


namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access Face data
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface IGeoFace : IGeoEntity, IBaseGeoFace, IGeoTessellation
    {
        /// <summary>
        /// Face shell
        /// </summary>
        [Published]
        IGeoShell Shell { get; }

        /// <summary>
        /// Face loops
        /// </summary>
        [Published]
        IList<IGeoLoop> Loops { get; }
    }
}
