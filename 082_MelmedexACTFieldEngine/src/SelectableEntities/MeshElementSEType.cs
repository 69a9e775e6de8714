/*
 * Names the mesh element kind. It keeps the long identifier set by the FiniteElementSEType
 * constructor.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.FieldEngine.SelectableEntities
{
    [Serializable]
    public class MeshElementSEType : FiniteElementSEType
    {
        public MeshElementSEType()
        {
            Name           = "MeshElement";
            Description    = "Mesh element entity.";
        }
    }
}
