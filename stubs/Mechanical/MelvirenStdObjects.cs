// Stand-in of the structural editor's mesh interop (see README): plain types with only the members 096/097 call,
// over the in-memory model that the example host builds.

namespace Melmedex.Common.Interop.MelvirenStdObjects
{
    public partial interface IMeshQuery
    {
        dynamic GetElementsEZ<T1, T2>(object a0, out T1 a1, out T2 a2, object a3, object a4, object a5);
        dynamic GetNodeId<T4>(object a0, object a1, object a2, object a3, ref T4 a4);
        dynamic ReturnFunctionMemory();
    }

    public partial interface IAssemblyMesh
    {
        dynamic GetIndependentMesh();
        dynamic get_ElementEZ(object a0);
    }

    public partial interface IBodyMesh
    {
    }

    public partial interface IElement
    {
        dynamic Id { get; set; }
        dynamic Type { get; set; }
    }

    /// <summary>The assembly mesh of the editor: its independent mesh, that of the nodes of remote points.</summary>
    public class AssemblyMesh : IAssemblyMesh
    {
        public IndependentMesh IndependentMesh { get; } = new IndependentMesh();

        public dynamic GetIndependentMesh()
        {
            return IndependentMesh;
        }

        public dynamic get_ElementEZ(object a0)
        {
            throw new System.NotSupportedException("The assembly mesh stand-in has no elements by index.");
        }
    }

    /// <summary>The independent mesh: the node ids of the mesh node references of remote points.</summary>
    public class IndependentMesh : IBodyMesh, IMeshQuery
    {
        public System.Collections.Generic.Dictionary<uint, int> NodeIdsByReference { get; } = new System.Collections.Generic.Dictionary<uint, int>();

        /// <summary>The node id of a mesh node reference (the third argument).</summary>
        public dynamic GetNodeId<T4>(object a0, object a1, object a2, object a3, ref T4 a4)
        {
            int nodeId;
            if (!NodeIdsByReference.TryGetValue(System.Convert.ToUInt32(a2), out nodeId))
                throw new System.ArgumentException("No node has the mesh node reference " + a2 + ".");
            a4 = (T4)(object)nodeId;
            return 0;
        }

        public dynamic ReturnFunctionMemory()
        {
            return 0;
        }

        public dynamic GetElementsEZ<T1, T2>(object a0, out T1 a1, out T2 a2, object a3, object a4, object a5)
        {
            throw new System.NotSupportedException("The independent mesh stand-in has no elements.");
        }
    }
}
