// Stand-in of the structural editor's geometry wrappers (see README): a body of the in-memory model as the ACT
// interfaces see it, with the members 096 calls.
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Geometry;

namespace Melmedex.ACT.Common.Geometry
{
    public partial class GeoBodyWrapper : IBaseGeoBody
    {
        public double[] Centroid { get; set; }
        public IList<IBaseGeoVertex> Vertices { get; set; } = new List<IBaseGeoVertex>();
        public IList<IBaseGeoEdge> Edges { get; set; } = new List<IBaseGeoEdge>();
        public IList<IBaseGeoFace> Faces { get; set; } = new List<IBaseGeoFace>();
        public double Volume { get; set; }
        public double Area { get; set; }
        public double Length { get; set; }
        public GeoBodyTypeEnum BodyType { get; set; }
        public IBaseGeoBody MasterEntity { get; set; }
        public double[] BoundingBox { get; set; }

        int IBaseGeoEntity.Id { get { return (int)Id; } }

        GeoCellTypeEnum IBaseGeoEntity.Type { get { return GeoCellTypeEnum.GeoBody; } }

        bool IBaseGeoBody.Suppressed { get { return Suppressed ?? false; } }

        public double[] GetBoundingBox()
        {
            return BoundingBox;
        }
    }
}
