// Stand-in of the native engine's parameter relationship set (see Engine.cs): the relationships 017 pushes to an
// optimization model before its run; an optimization without relationships pushes an empty set. The relationships
// themselves are not in the stand-in.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.Utils;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Guid("533d5ebb-12a2-4026-84a2-44f90e790931")]
    [Serializable]
    public class ParameterRelationshipSet : IParameterRelationshipSet
    {
        private readonly List<IParameterRelationship> _relationships = new List<IParameterRelationship>();

        public int Count => _relationships.Count;
        public IParameterRelationship AddParameterRelationship() => throw Unused();
        public void Remove(object vnt0BasedIdxOrId) => throw Unused();
        public void Clear() => _relationships.Clear();
        public IParameterRelationship get_Item(object vt_IdOr0BasedIdx) => _relationships[System.Convert.ToInt32(vt_IdOr0BasedIdx)];
        public void Save(object pUnk) => throw Unused();
        public void Resume(object pUnk) => throw Unused();
    }
}
