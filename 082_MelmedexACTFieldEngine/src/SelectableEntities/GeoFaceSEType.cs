/*
 * Names the geometry face kind. It inherits the long identifier set by the GeometrySEType
 * constructor.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.FieldEngine.SelectableEntities
{
    [Serializable]
    public class GeoFaceSEType : GeometrySEType
    {
        public GeoFaceSEType()
        {
            Name = "GeometryFace";
            Description = "Geometry face entity.";
        }
    }
}
