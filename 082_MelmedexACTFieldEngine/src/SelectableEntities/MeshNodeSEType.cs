/*
 * Names the mesh node kind. It keeps the long identifier set by the FiniteElementSEType
 * constructor.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.FieldEngine.SelectableEntities
{
    [Serializable]
    public class MeshNodeSEType : FiniteElementSEType
    {
        public MeshNodeSEType()
        {
            Name           = "MeshNode";
            Description    = "Mesh node entity.";
        }
    }
}
