using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.FieldEngine.SelectableEntities
{
    [Serializable]
    public class GeoAssemblySEType : GeometrySEType
    {
        public GeoAssemblySEType()
        {
            // The same Name as the base geometry type; only the description differs.
            Name           = "Geometry";
            Description    = "Geometry assembly entity.";
        }
    }
}
