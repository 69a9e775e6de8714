using Melmedex.Utilities.Sdk;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access Shell (CAD Region) data
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface IGeoShell
    {
        /// <summary>
        /// Shell faces
        /// </summary>
        [Published]
        IList<IGeoFace> Faces { get; }
    }
}
