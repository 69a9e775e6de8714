using System.Collections.Generic;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;


namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access NAS_MCUT data (used by Geometry and Mesh to exchange geometric information)
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface IGeoData
    {
        /// <summary>
        /// Return a geometry entity based on its ID number.
        /// </summary>
        [Published]
        IGeoEntity GeoEntityById(int refId);
        /// <summary>
        /// All geometry assemblies
        /// </summary>
        [Published]
        IList<IGeoAssembly> Assemblies { get; }
    }
}
