using System;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Geometry
{
    /// <summary>
    /// Enum values describing topologic cell types.
    /// </summary>
    [Published]
    [PublishedApplication(nameof(PublishedApplications.Mechanical))]
    [PublishedApplication(nameof(PublishedApplications.DesignModeler))]
    public enum GeoCellTypeEnum
    {
        /// <summary>
        /// Unknown type. Default value.
        /// </summary>
        [Published]
        GeoUnknown = 0,

        /// <summary>
        /// {<i>CellType</i>}.  Vertex type.
        /// </summary>
        [Published]
        GeoVertex = 1,

        /// <summary>
        /// {<i>CellType</i>}.  Edge type.
        /// </summary>
        [Published]
        GeoEdge = 2,

        /// <summary>
        /// {<i>CellType</i>}.  Face type.
        /// </summary>
        [Published]
        GeoFace = 4,

        /// <summary>
        /// {<i>CellType</i>}.  Body type.
        /// </summary>
        [Published]
        GeoBody = 8,

        /// <summary>
        /// {<i>CellType</i>}.  Part type.
        /// </summary>
        [Published]
        GeoPart = 16,
        QuadTet,
        Point = GeoVertex,
        Quad = GeoFace,
    }
    // end enum GeoCellTypeEnum
}
