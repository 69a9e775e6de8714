/*
 * Base kind for geometry entities, identified by long values. Each Geo subtype runs this
 * constructor first and then replaces only the name and description.
 */
using System;
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.FieldEngine.Core;

namespace Melmedex.ACT.FieldEngine.SelectableEntities
{
    [Serializable]
    public class GeometrySEType : SelectableEntityType
    {
        public GeometrySEType()
        {
            Name           = "Geometry";
            Description    = "Geometry entity like vertex, edge, face or body.";
            AssociatedType = typeof (long);
        }
    }
}
