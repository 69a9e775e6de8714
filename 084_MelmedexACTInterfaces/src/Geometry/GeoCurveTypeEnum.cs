using System;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Enum values describing GeoCurve types.
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    public enum GeoCurveTypeEnum
    {
        /// <summary>
        /// Unknown curve type.
        /// </summary>
        [Published]
        GeoCurveUnknown = 0,

        /// <summary>
        /// Line curve type.
        /// </summary>
        [Published]
        GeoCurveLine,

        /// <summary>
        /// Line Segment curve type.
        /// </summary>
        [Published]
        GeoCurveLineSegment,

        /// <summary>
        /// Circle curve type.
        /// </summary>
        [Published]
        GeoCurveCircle,

        /// <summary>
        /// Circular Arc curve type.
        /// </summary>
        [Published]
        GeoCurveCircularArc,

        /// <summary>
        /// Full Ellipse curve type.
        /// </summary>
        [Published]
        GeoCurveEllipseFull,

        /// <summary>
        /// Elliptical Arc curve type.
        /// </summary>
        [Published]
        GeoCurveEllipticalArc,

        /// <summary>
        /// BSpline curve type.
        /// </summary>
        [Published]
        GeoCurveBSpline,

        /// <summary>
        /// Faceted curve type.
        /// </summary>
        [Published]
        GeoCurveFaceted,

        /// <summary>
        /// NoGeometry curve type. used for mesh edges which do not have actual geometry.
        /// </summary>
        [Published]
        GeoCurveNoGeometry
    }
}
