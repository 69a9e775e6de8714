using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Miscellaneous utility methods not exposed via Mechanical API
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface ITools
    {
        /// <summary>
        /// Return a result data for an unloaded file
        /// </summary>
        /// <param name="filename">Name of result file</param>
        [Published]
        IResultReader GetResultsDataFromFile(string filename);

        /// <summary>
        /// Return mesh data for an unloaded file
        /// </summary>
        /// <param name="filename">Name of mesh file</param>
        /// <param name="bodyGrouping">Body grouping in GeoData</param>
        [Published]
        IMeshData GetMeshDataFromFile(string filename, string bodyGrouping = "none");

        /// <summary>
        /// Return Geo data for an unloaded file
        /// </summary>
        /// <param name="filename">Name of geo file</param>
        [Published]
        IGeoData GetGeoDataFromFile(string filename);
    }
}
