/*
 * Names the mesh element-node kind. After the base constructor sets long, it replaces that
 * identifier type with a pair of longs.
 */
using System;
using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.FieldEngine.SelectableEntities
{
    [Serializable]
    public class MeshElementNodeSEType : FiniteElementSEType
    {
        public MeshElementNodeSEType()
        {
            Name = "MeshElementNode";
            Description = "Mesh element entity.";
            AssociatedType = typeof (Tuple<long, long>);
        }
    }
}
