using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to provide retrieval to geometry tessellation, for visualization purposes
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface IGeoTessellation
    {
        /// <summary>
        /// Get the number of facets
        /// </summary>
        [Published]
        int FacetCount { get; }

        /// <summary>
        /// Get the indices of tessellation
        /// </summary>
        [Published]
        int[] Indices { get; }

        /// <summary>
        /// Get the points of tessellation
        /// </summary>
        [Published]
        double[] Points { get; }

        /// <summary>
        /// Get the normals of tessellation
        /// </summary>
        [Published]
        double[] Normals { get; }
    }
}
