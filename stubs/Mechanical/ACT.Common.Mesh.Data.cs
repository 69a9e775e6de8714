// Stand-in of the structural editor's mesh (see README): the in-memory mesh of a model, its nodes, elements and
// the regions of the bodies they were meshed on, as the ACT interfaces see them, with the members 096 calls, and
// the exterior faces of a mesh read from a file (stubs/ACTWB1) that 086 draws for 090.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;

namespace Melmedex.ACT.Common.Mesh
{
    public partial class MeshWrapper : IMeshData
    {
        private readonly SortedDictionary<int, NodeWrapper> _nodes = new SortedDictionary<int, NodeWrapper>();
        private readonly SortedDictionary<int, ElementWrapper> _elements = new SortedDictionary<int, ElementWrapper>();
        private readonly List<Tuple<int, int[]>> _exteriorFaces = new List<Tuple<int, int[]>>();

        /// <summary>The length unit of the coordinates.</summary>
        public string Unit { get; set; } = "m";

        public bool UseCache { get; set; } = true;

        public NodeWrapper AddNode(int id, double x, double y, double z)
        {
            var node = new NodeWrapper(this, id, x, y, z);
            _nodes[id] = node;
            return node;
        }

        /// <summary>Adds an element on the nodes given (corners first), meshed on the topology (body) given.</summary>
        public ElementWrapper AddElement(int id, ElementTypeEnum type, int[] nodeIds, int topoRefId, IBaseGeoBody body)
        {
            var element = new ElementWrapper(id, type, nodeIds.Select(n => (INode)_nodes[n]).ToList(), topoRefId, body);
            _elements[id] = element;
            return element;
        }

        /// <summary>Fills the element and node ids of each topology (ElementIdsPerRefId, NodeIdsPerRefId).</summary>
        public void BuildGeoMeshCache()
        {
            var groups = _elements.Values.GroupBy(e => e.TopoRefId).ToList();
            ElementIdsPerRefId = groups.ToDictionary(g => g.Key, g => g.Select(e => e.Id).ToList());
            NodeIdsPerRefId = groups.ToDictionary(g => g.Key, g => g.SelectMany(e => e.NodeIds).Distinct().OrderBy(n => n).ToList());
        }

        public IMeshRegion MeshRegionById(int refId)
        {
            var elements = _elements.Values.Where(e => e.TopoRefId == refId).Cast<IElement>().ToList();
            return elements.Count == 0 ? null : new MeshRegionWrapper(this, elements);
        }

        public INode NodeById(int nodeId)
        {
            NodeWrapper node;
            return _nodes.TryGetValue(nodeId, out node) ? node : null;
        }

        public double[] NodeXYZById(int nodeId)
        {
            var node = _nodes[nodeId];
            return new[] { node.X, node.Y, node.Z };
        }

        public IElement ElementById(int elementId)
        {
            ElementWrapper element;
            return _elements.TryGetValue(elementId, out element) ? element : null;
        }

        public IList<int> NodeIds { get { return _nodes.Keys.ToList(); } }
        public IList<INode> Nodes { get { return _nodes.Values.Cast<INode>().ToList(); } }
        public IList<int> ElementIds { get { return _elements.Keys.ToList(); } }
        public IList<IElement> Elements { get { return _elements.Values.Cast<IElement>().ToList(); } }
        public int NodeCount { get { return _nodes.Count; } }
        public int ElementCount { get { return _elements.Count; } }

        public IList<int> ElementIdsFromNodeIds(IEnumerable<int> nodes)
        {
            var set = new HashSet<int>(nodes);
            return _elements.Values.Where(e => e.NodeIds.Any(set.Contains)).Select(e => e.Id).ToList();
        }

        public IList<int> NodeIdsFromElementIds(IEnumerable<int> elements)
        {
            return elements.SelectMany(e => _elements[e].NodeIds).Distinct().OrderBy(n => n).ToList();
        }

        internal IList<ElementWrapper> ElementsOfNode(int nodeId)
        {
            return _elements.Values.Where(e => e.NodeIds.Contains(nodeId)).ToList();
        }

        /// <summary>Adds an exterior face of an element: its nodes (corners first), as a mesh read from a file gives them (090).</summary>
        public void AddExteriorFace(int elementId, int[] nodeIds)
        {
            _exteriorFaces.Add(Tuple.Create(elementId, nodeIds));
        }

        public int[] GetTri3ExteriorFaces(out int[] elements) { return ExteriorFaces(3, out elements); }
        public int[] GetTri6ExteriorFaces(out int[] elements) { return ExteriorFaces(6, out elements); }
        public int[] GetQuad4ExteriorFaces(out int[] elements) { return ExteriorFaces(4, out elements); }
        public int[] GetQuad8ExteriorFaces(out int[] elements) { return ExteriorFaces(8, out elements); }

        /// <summary>The exterior faces of that many nodes, their nodes one after another, and each face's element
        /// (with 0 after it: the stand-in keeps no face numbers); null when there is none.</summary>
        private int[] ExteriorFaces(int nodeCount, out int[] elements)
        {
            var faces = _exteriorFaces.Where(f => f.Item2.Length == nodeCount).ToList();
            elements = faces.Count == 0 ? null : faces.SelectMany(f => new[] { f.Item1, 0 }).ToArray();
            return faces.Count == 0 ? null : faces.SelectMany(f => f.Item2).ToArray();
        }
    }

    /// <summary>A node of the in-memory mesh.</summary>
    public class NodeWrapper : INode
    {
        private readonly MeshWrapper _mesh;

        public NodeWrapper(MeshWrapper mesh, int id, double x, double y, double z)
        {
            _mesh = mesh;
            Id = id;
            X = x;
            Y = y;
            Z = z;
        }

        public int Id { get; private set; }
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public IList<int> ConnectedElementIds { get { return _mesh.ElementsOfNode(Id).Select(e => e.Id).ToList(); } }
        public IList<IElement> ConnectedElements { get { return _mesh.ElementsOfNode(Id).Cast<IElement>().ToList(); } }
        public IList<int> BodyIds { get { return _mesh.ElementsOfNode(Id).Select(e => e.TopoRefId).Distinct().ToList(); } }
        public IList<int> GeoEntityIds { get { return BodyIds; } }
    }

    /// <summary>The elements of the mesh meshed on one topology.</summary>
    public class MeshRegionWrapper : IMeshRegion
    {
        public MeshRegionWrapper(IMeshData mesh, IList<IElement> elements)
        {
            Mesh = mesh;
            Elements = elements;
        }

        public IMeshData Mesh { get; private set; }

        public IList<IElement> Elements { get; private set; }
        public IList<int> ElementIds { get { return Elements.Select(e => e.Id).ToList(); } }
        public IList<INode> Nodes { get { return Elements.SelectMany(e => e.Nodes).GroupBy(n => n.Id).Select(g => g.First()).OrderBy(n => n.Id).ToList(); } }
        public IList<int> NodeIds { get { return Nodes.Select(n => n.Id).ToList(); } }
        public int NodeCount { get { return NodeIds.Count; } }
        public int ElementCount { get { return Elements.Count; } }

        public void GetFaces(out int[] tri6faces, out int[] quad8faces, out int[] tri3faces, out int[] quad4faces) { throw new NotSupportedException("The mesh stand-in has no exterior faces."); }
        public int[] GetTri3ExteriorFaces() { throw new NotSupportedException("The mesh stand-in has no exterior faces."); }
        public int[] GetTri6ExteriorFaces() { throw new NotSupportedException("The mesh stand-in has no exterior faces."); }
        public int[] GetQuad4ExteriorFaces() { throw new NotSupportedException("The mesh stand-in has no exterior faces."); }
        public int[] GetQuad8ExteriorFaces() { throw new NotSupportedException("The mesh stand-in has no exterior faces."); }
    }
}
