using System.Collections.Generic;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access GeoBody data
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface IBaseGeoBody : IBaseGeoBodyOrPart, IBaseGeoEntity
    {
        /// <summary>
        /// Body centroid
        /// </summary>
        [Published]
        double[] Centroid { get; }

        /// <summary>
        /// List of body vertices
        /// </summary>
        [Published]
        IList<IBaseGeoVertex> Vertices { get; }

        /// <summary>
        /// List of body edges
        /// </summary>
        [Published]
        IList<IBaseGeoEdge> Edges { get; }

        /// <summary>
        /// List of body faces
        /// </summary>
        [Published]
        IList<IBaseGeoFace> Faces { get; }

        /// <summary>
        /// Body volume
        /// </summary>
        [Published]
        double Volume { get; }

        /// <summary>
        /// Body area
        /// </summary>
        [Published]
        double Area { get; }

        /// <summary>
        /// Body length
        /// </summary>
        [Published]
        double Length { get; }

        /// <summary>
        /// Body type
        /// </summary>
        [Published]
        GeoBodyTypeEnum BodyType { get; }

        /// <summary>
        /// Body suppression state
        /// </summary>
        [Published]
        bool Suppressed { get; }

        /// <summary>
        /// The body this one shares its topology with; null for a body of its own
        /// </summary>
        [Published]
        IBaseGeoBody MasterEntity { get; }
    }
}
