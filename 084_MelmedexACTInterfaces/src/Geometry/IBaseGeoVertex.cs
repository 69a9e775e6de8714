using System.Collections.Generic;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access Vertex data
    /// </summary>
    [Published]
    public interface IBaseGeoVertex : IBaseGeoEntity
    {
        /// <summary>
        /// Vertex edges
        /// </summary>
        [Published]
        [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
        [PublishedApplication(nameof(PublishedApplications.Mechanical))]
        IList<IBaseGeoEdge> Edges { get; }

        /// <summary>
        /// Vertex faces
        /// </summary>
        [Published]
        IList<IBaseGeoFace> Faces { get; }

        /// <summary>
        /// Vertex bodies
        /// </summary>
        [Published]
        IList<IBaseGeoBody> Bodies { get; }

        /// <summary>
        /// X coordinate at the vertex position
        /// </summary>
        [Published]
        double X { get; }

        /// <summary>
        /// Y coordinate at the vertex position
        /// </summary>
        [Published]
        double Y { get; }

        /// <summary>
        /// Z coordinate at the vertex position
        /// </summary>
        [Published]
        double Z { get; }
    }
}
