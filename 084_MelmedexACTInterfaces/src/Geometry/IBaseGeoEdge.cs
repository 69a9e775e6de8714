using System.Collections.Generic;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access Edge data
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    public interface IBaseGeoEdge : IBaseGeoEntity
    {
        /// <summary>
        /// Edge centroid
        /// </summary>
        [Published]
        double[] Centroid { get; }

        /// <summary>
        /// Edge faces
        /// </summary>
        [Published]
        IList<IBaseGeoFace> Faces { get; }

        /// <summary>
        /// Edge vertices
        /// </summary>
        [Published]
        IList<IBaseGeoVertex> Vertices { get; }

        /// <summary>
        /// Edge bodies
        /// </summary>
        [Published]
        IList<IBaseGeoBody> Bodies { get; }

        /// <summary>
        /// Edge start vertex
        /// </summary>
        [Published]
        IBaseGeoVertex StartVertex { get; }

        /// <summary>
        /// Edge end vertex
        /// </summary>
        [Published]
        IBaseGeoVertex EndVertex { get; }

        /// <summary>
        /// Edge length
        /// </summary>
        [Published]
        double Length { get; }

        /// <summary>
        /// Edge curve type
        /// </summary>
        [Published]
        GeoCurveTypeEnum CurveType { get; }
    }
}
