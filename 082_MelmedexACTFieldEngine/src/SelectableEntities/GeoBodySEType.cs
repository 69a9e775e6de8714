/*
 * Names the geometry body kind. It inherits the long identifier set by the GeometrySEType
 * constructor.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.FieldEngine.SelectableEntities
{
    [Serializable]
    public class GeoBodySEType : GeometrySEType
    { 
        public GeoBodySEType()
        {
            Name           = "GeometryBody";
            Description    = "Geometry body entity.";
        }
    }
}
