using Melmedex.Utilities.Sdk;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access Loop data
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface IGeoLoop
    {
        /// <summary>
        /// Face for this loop
        /// </summary>
        [Published]
        IGeoFace Face { get; }

        /// <summary>
        /// Edges of this loop
        /// </summary>
        [Published]
        IList<IGeoEdge> Edges { get; }
    }
}
