/*
 * Names the geometry vertex kind. It inherits the long identifier set by the GeometrySEType
 * constructor.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.FieldEngine.SelectableEntities
{
    [Serializable]
    public class GeoVertexSEType : GeometrySEType
    {
        public GeoVertexSEType()
        {
            Name = "GeometryVertex";
            Description = "Geometry vertex entity.";
        }
    }
}
