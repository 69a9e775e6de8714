// Stand-in of the structural editor's interop/object model (see README): plain types with only the members
// 096/097 call.
namespace Melmedex.ACT.Common.Mesh
{
    public partial class MeshWrapper
    {
        public dynamic AssemblyMesh { get; set; }
        public dynamic InternalObject { get; set; }
    }
}
