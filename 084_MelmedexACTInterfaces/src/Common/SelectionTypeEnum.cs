using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Selection type
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    public enum SelectionTypeEnum
    {
        /// <summary>
        /// Geometry entities
        /// </summary>
        [Published]
        GeometryEntities,

        /// <summary>
        /// Mesh nodes
        /// </summary>
        [Published]
        MeshNodes,

        /// <summary>
        /// Mesh elements
        /// </summary>
        [Published]
        MeshElements,

        /// <summary>
        /// DM specific
        /// </summary>
        [Published]
        PathSpecific,

        /// <summary>
        /// DM specific
        /// </summary>
        [Published]
        SurfaceSpecific,

        /// <summary>
        /// Mechanical specific
        /// </summary>
        [Published]
        WorksheetSpecific,
        None,
        MeshRegion,
        NamedSelection,
        ScopingIds,
    }
}
