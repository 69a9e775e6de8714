using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Enum values describing GeoSurface types.
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    public enum GeoSurfaceTypeEnum
    {
        /// <summary>
        /// Unknown surface type.
        /// </summary>
        [Published]
        GeoSurfaceUnknown = 0,

        /// <summary>
        /// Plane surface type.
        /// </summary>
        [Published]
        GeoSurfacePlane,

        /// <summary>
        /// Cylinder surface type.
        /// </summary>
        [Published]
        GeoSurfaceCylinder,

        /// <summary>
        /// EllipticalCylinder surface type.
        /// </summary>
        [Published]
        GeoSurfaceEllipticalCylinder,

        /// <summary>
        /// Cone surface type.
        /// </summary>
        [Published]
        GeoSurfaceCone,

        /// <summary>
        /// EllipticalCone surface type.
        /// </summary>
        [Published]
        GeoSurfaceEllipticalCone,

        /// <summary>
        /// Torus surface type.
        /// </summary>
        [Published]
        GeoSurfaceTorus,

        /// <summary>
        /// Sphere surface type.
        /// </summary>
        [Published]
        GeoSurfaceSphere,

        /// <summary>
        /// BSpline surface type.
        /// </summary>
        [Published]
        GeoSurfaceBSpline,

        /// <summary>
        /// Faceted surface type.
        /// </summary>
        [Published]
        GeoSurfaceFaceted,

        /// <summary>
        /// NoGeometry surface type. used for mesh faces which do not have actual geometry.
        /// </summary>
        [Published]
        GeoSurfaceNoGeometry
    }
}
