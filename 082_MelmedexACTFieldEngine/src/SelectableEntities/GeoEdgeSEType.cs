/*
 * Names the geometry edge kind. It inherits the long identifier set by the GeometrySEType
 * constructor.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.FieldEngine.SelectableEntities
{
    [Serializable]
    public class GeoEdgeSEType : GeometrySEType
    {
        public GeoEdgeSEType()
        {
            Name           = "GeometryEdge";
            Description    = "Geometry edge entity.";
        }
    }
}
