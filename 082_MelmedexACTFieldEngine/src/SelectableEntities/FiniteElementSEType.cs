/*
 * Defines the finite-element entity kind, identified by long values.
 */
using System;
using Melmedex.ACT.Language.Core;
using Melmedex.ACT.FieldEngine.Core;

namespace Melmedex.ACT.FieldEngine.SelectableEntities
{
    [Serializable]
    public class FiniteElementSEType : SelectableEntityType
    {
        public FiniteElementSEType()
        {
            Name           = "FiniteElement";
            Description    = "Finite element entity like node or element.";
            // Mesh subtypes run this constructor first, so they inherit long unless they overwrite
            // it.
            AssociatedType = typeof (long);
        }
    }
}
