using Melmedex.Utilities.Sdk;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access Face data
    /// </summary>
    [Published]
    public interface IBaseGeoFace : IBaseGeoEntity
    {
        /// <summary>
        /// Face bodies
        /// </summary>
        [Published]
        [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
        [PublishedApplication(nameof(PublishedApplications.Mechanical))]
        IList<IBaseGeoBody> Bodies { get; }

        /// <summary>
        /// Face vertices
        /// </summary>
        [Published]
        IList<IBaseGeoVertex> Vertices { get; }

        /// <summary>
        /// Face Edges
        /// </summary>
        [Published]
        IList<IBaseGeoEdge> Edges { get; }

        /// <summary>
        /// Face area
        /// </summary>
        [Published]
        double Area { get; }

        /// <summary>
        /// Face surface type
        /// </summary>
        [Published]
        GeoSurfaceTypeEnum SurfaceType { get; }

        /// <summary>
        /// Face centroid
        /// </summary>
        [Published]
        double[] Centroid { get; }

        /// <summary>
        /// Parametric location at the given model coordinates
        /// </summary>
        /// <param name="point">Point in model space</param>
        /// <returns>Parametric coordinates</returns>
        [Published]
        double[] ParamAtPoint(double[] point);

        /// <summary>
        /// Model coordinates at the given parametric location
        /// </summary>
        /// <param name="u">Parameter U</param>
        /// <param name="v">Parameter V</param>
        /// <returns>Model coordinates</returns>
        [Published]
        double[] PointAtParam(double u, double v);

        /// <summary>
        /// Model coordinates at the given parametric locations
        /// </summary>
        /// <param name="param">Array of parameters</param>
        /// <returns>Array of Model coordinates</returns>
        [Published]
        double[] PointsAtParams(double[] param);

        /// <summary>
        /// Model normals at the given parametric locations
        /// </summary>
        /// <param name="param">Array of parameters</param>
        /// <returns>Array of Model normals</returns>
        [Published]
        double[] NormalsAtParams(double[] param);

        /// <summary>
        /// Model normal at the given parametric location
        /// </summary>
        /// <param name="u">Parameter U</param>
        /// <param name="v">Parameter V</param>
        /// <returns>Model normal</returns>
        [Published]
        double[] NormalAtParam(double u, double v);
    }
}
