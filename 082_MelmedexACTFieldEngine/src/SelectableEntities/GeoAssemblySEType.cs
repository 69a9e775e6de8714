/*
 * Names the geometry assembly kind. AssociatedType stays long, set by the GeometrySEType
 * constructor that runs first.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.FieldEngine.SelectableEntities
{
    [Serializable]
    public class GeoAssemblySEType : GeometrySEType
    {
        public GeoAssemblySEType()
        {
            Name           = "GeometryAssembly";
            Description    = "Geometry assembly entity.";
        }
    }
}
