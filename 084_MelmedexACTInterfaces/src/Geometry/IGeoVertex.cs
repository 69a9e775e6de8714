using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;


namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access Vertex data
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface IGeoVertex : IGeoEntity, IBaseGeoVertex
    {
    }
}
