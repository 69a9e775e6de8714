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
}
