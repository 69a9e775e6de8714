/*
 * Names the geometry part kind. It inherits the long identifier set by the GeometrySEType
 * constructor.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.FieldEngine.SelectableEntities
{
    [Serializable]
    public class GeoPartSEType : GeometrySEType
    {
        public GeoPartSEType()
        {
            Name           = "GeometryPart";
            Description    = "Geometry part entity.";
        }
    }
}
