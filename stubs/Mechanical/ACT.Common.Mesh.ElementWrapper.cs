// Stand-in of the structural editor's mesh wrappers (see README): an element of the in-memory mesh as the ACT
// interfaces see it, and the element-type helper, with the members 096 calls.
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;

namespace Melmedex.ACT.Common.Mesh
{
    /// <summary>What an element type is: its dimension and its number of corner nodes.</summary>
    public static class ElementHelper
    {
        public static int GetElementDimension(ElementTypeEnum type)
        {
            switch (type)
            {
                case ElementTypeEnum.kPoint0:
                    return 0;
                case ElementTypeEnum.kLine2:
                case ElementTypeEnum.kLine3:
                case ElementTypeEnum.kBeam3:
                case ElementTypeEnum.kBeam4:
                    return 1;
                case ElementTypeEnum.kTri3:
                case ElementTypeEnum.kTri6:
                case ElementTypeEnum.kQuad4:
                case ElementTypeEnum.kQuad8:
                case ElementTypeEnum.QuadTri6Large:
                    return 2;
                case ElementTypeEnum.kUnknown:
                    return -1;
                default:
                    return 3;
            }
        }

        public static int GetCornerNodeCount(ElementTypeEnum type)
        {
            switch (type)
            {
                case ElementTypeEnum.kPoint0: return 1;
                case ElementTypeEnum.kLine2: case ElementTypeEnum.kLine3: case ElementTypeEnum.kBeam3: case ElementTypeEnum.kBeam4: return 2;
                case ElementTypeEnum.kTri3: case ElementTypeEnum.kTri6: case ElementTypeEnum.QuadTri6Large: return 3;
                case ElementTypeEnum.kQuad4: case ElementTypeEnum.kQuad8: case ElementTypeEnum.kTet4: case ElementTypeEnum.kTet10:
                case ElementTypeEnum.Tet10Large: case ElementTypeEnum.Tet10Lme: case ElementTypeEnum.Tet10LmeLarge: return 4;
                case ElementTypeEnum.kPyramid5: case ElementTypeEnum.kPyramid13: case ElementTypeEnum.Pyra13Large: return 5;
                case ElementTypeEnum.kWedge6: case ElementTypeEnum.kWedge15: case ElementTypeEnum.Wedge15Large: return 6;
                case ElementTypeEnum.kHex8: case ElementTypeEnum.kHex20: case ElementTypeEnum.Hex20Large: case ElementTypeEnum.SOLID185: return 8;
                default: return 0;
            }
        }
    }

    /// <summary>An element of the mesh: its nodes (corners first), the topology it was meshed on and the body of it.
    /// Area and volume are the mesh's, given when it is built.</summary>
    public class ElementWrapper : IElement
    {
        private readonly IBaseGeoBody _body;

        public ElementWrapper(int id, ElementTypeEnum type, IList<INode> nodes, int topoRefId, IBaseGeoBody body)
        {
            Id = id;
            Type = type;
            Nodes = nodes;
            TopoRefId = topoRefId;
            _body = body;
        }

        public int Id { get; private set; }
        public ElementTypeEnum Type { get; private set; }
        public IList<INode> Nodes { get; private set; }
        public int TopoRefId { get; private set; }
        public double Area { get; set; }
        public double Volume { get; set; }

        public IList<int> NodeIds { get { return Nodes.Select(n => n.Id).ToList(); } }
        public IList<INode> CornerNodes { get { return Nodes.Take(CornerNodeCount).ToList(); } }
        public IList<int> CornerNodeIds { get { return CornerNodes.Select(n => n.Id).ToList(); } }
        public int CornerNodeCount { get { return ElementHelper.GetCornerNodeCount(Type); } }
        public int Dimension { get { return ElementHelper.GetElementDimension(Type); } }

        public double[] Centroid
        {
            get
            {
                var corners = CornerNodes;
                return new[] { corners.Average(n => n.X), corners.Average(n => n.Y), corners.Average(n => n.Z) };
            }
        }

        public IBaseGeoBody GetBody()
        {
            return _body;
        }
    }
}
