// Stand-in of the structural editor's interop/object model (see README): plain types with only the members
// 096/097 call.
namespace Melmedex.ACT.Common.Mesh
{
    public partial class MeshWrapper
    {
        public dynamic AssemblyMesh { get; set; }
        public dynamic InternalObject { get; set; }
        public dynamic ElementIdsPerRefId { get; set; }
        public dynamic GetElementIdsFromRegionIds(object a0)
        {
            throw new System.NotImplementedException("MeshWrapper.GetElementIdsFromRegionIds");
        }
        public dynamic IndependentMesh { get; set; }
        public dynamic NodeIdsPerRefId { get; set; }
    }
}
