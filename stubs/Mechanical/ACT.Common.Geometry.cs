// Stand-in of the structural editor's interop/object model (see README): plain types with only the members
// 096/097 call.
namespace Melmedex.ACT.Common.Geometry
{
    /// <summary>A coordinate system of the model, over the editor's object (InternalObject, which says IsGlobal).</summary>
    public class CoordinateSystem : Melmedex.ACT.Common.CoordinateSystem
    {
        public CoordinateSystem(object internalObject)
            : base(Melmedex.ACT.Interfaces.Analysis.CoordinateSystemTypeEnum.Cartesian)
        {
            InternalObject = internalObject;
        }

        public dynamic InternalObject { get; private set; }
    }

    public partial class GeoBodyWrapper
    {
        public dynamic Id { get; set; }
        public dynamic EdgeIds { get; set; }
        public dynamic FaceIds { get; set; }
        public dynamic Suppressed { get; set; }
        public dynamic VertexIds { get; set; }
    }

    public partial class GeoEdgeWrapper
    {
        public dynamic Faces { get; set; }
        public dynamic Bodies { get; set; }
    }

    public partial class GeoFaceWrapper
    {
        public dynamic Bodies { get; set; }
        public dynamic Body { get; set; }
    }

    public partial class GeoVertexWrapper
    {
        public dynamic Bodies { get; set; }
    }
}
