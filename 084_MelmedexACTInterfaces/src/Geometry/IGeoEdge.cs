using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.System;


namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Interface to access Edge data
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public interface IGeoEdge : IGeoEntity, IBaseGeoEdge, IGeoTessellation
    {
        /// <summary>
        /// Parameter extents
        /// </summary>
        [Published]
        double[] Extents { get; }

        /// <summary>
        /// Is the curve parameter reversed from the curve parameter
        /// </summary>
        [Published]
        bool IsParamReversed { get; }

        /// <summary>
        /// Parametric location at the given model coordinates
        /// </summary>
        /// <param name="point">Point in model space</param>
        /// <returns>Parametric coordinates</returns>
        [Published]
        double ParamAtPoint(double[] point);

        /// <summary>
        /// Model coordinates at the given parametric location
        /// </summary>
        /// <param name="param">Parameter</param>
        /// <returns>Model coordinates</returns>
        [Published]
        double[] PointAtParam(double param);

        /// <summary>
        /// Model coordinates at the given parametric locations
        /// </summary>
        /// <param name="param">Array of parameters</param>
        /// <returns>Array of Model coordinates</returns>
        [Published]
        double[] PointsAtParams(double[] param);

        /// <summary>
        /// Model tangents at the given parametric locations
        /// </summary>
        /// <param name="param">Array of parameters</param>
        /// <returns>Array of Model tangents</returns>
        [Published]
        double[] TangentsAtParams(double[] param);

        /// <summary>
        /// Model tangent at the given parametric location
        /// </summary>
        /// <param name="param">Parameter</param>
        /// <returns>Model tangent</returns>
        [Published]
        double[] TangentAtParam(double param);

        /// <summary>
        /// Cross section orientation
        /// </summary>
        [Published]
        ICoordinateSystem CrossSectionOrientation { get; set; }
    }
}
