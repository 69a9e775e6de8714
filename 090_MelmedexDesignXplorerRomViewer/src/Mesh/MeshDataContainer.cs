/*
 * Wraps a loaded mesh so it can be tracked by a numeric id and its source path, forwarding every
 * mesh query and property to the wrapped IMeshData. On top of that it lazily builds three maps
 * from node or element id to a dense zero-based position. Each map is computed on first read and
 * then reused for the container's lifetime. The element and node maps follow the order of the
 * wrapped mesh's id lists, while the corner-node map follows ascending id order.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Mesh;

namespace Melmedex.DesignXplorer.RomViewer.Mesh
{
    public class MeshDataContainer : IMeshData
    {
        private readonly string _path;
        private readonly IMeshData _innerMesh;
        private readonly int _id;
        /// <summary>
        /// Each cached lookup stays null until its property is first read; null is the "not built
        /// yet" marker checked by the getters.
        /// </summary>
        private Dictionary<int, int> _elementIndexByIds;
        private Dictionary<int, int> _nodeIndexByIds;
        private Dictionary<int, int> _cornerNodeIndexByIds;

        public MeshDataContainer(int id, IMeshData mesh, string path)
        {
            _innerMesh = mesh;
            _id = id;
            _path = path;
        }

        /// <summary>
        /// Maps each element id to its position in ElementIds. For ElementIds [10, 42, 7] the
        /// result is {10: 0, 42: 1, 7: 2}. If an id appeared twice, the indexer assignment keeps
        /// the later position rather than throwing.
        /// </summary>
        public Dictionary<int, int> ElementIndexByIds
        {
            get
            {
                if (_elementIndexByIds != null)
                    return _elementIndexByIds;
                _elementIndexByIds = new Dictionary<int, int>();
                var elementIds = ElementIds;
                for (int index = 0; index < elementIds.Count; index++)
                {
                    _elementIndexByIds[elementIds[index]] = index;
                }
                return _elementIndexByIds;
            }
        }

        /// <summary>
        /// Built the same way as ElementIndexByIds, but over NodeIds, giving each node id its
        /// position in the wrapped node list.
        /// </summary>
        public Dictionary<int, int> NodeIndexByIds
        {
            get
            {
                if (_nodeIndexByIds != null)
                    return _nodeIndexByIds;
                _nodeIndexByIds = new Dictionary<int, int>();
                var nodesIds = NodeIds;
                for (int index = 0; index < nodesIds.Count; index++)
                {
                    _nodeIndexByIds[nodesIds[index]] = index;
                }
                return _nodeIndexByIds;
            }
        }

        /// <summary>
        /// Numbers only nodes that appear in some element's CornerNodeIds; any other node has no
        /// entry, so the Dictionary indexer throws KeyNotFoundException for it and callers need
        /// TryGetValue or ContainsKey.
        /// </summary>
        public Dictionary<int, int> CornerNodeIndexByIds
        {
            get
            {
                if (_cornerNodeIndexByIds != null)
                    return _cornerNodeIndexByIds;
                _cornerNodeIndexByIds = new Dictionary<int, int>();
                // The set drops corner nodes shared between neighbouring elements, so each id gets
                // exactly one slot.
                var cornerNodes = new HashSet<int>();
                foreach (var element in Elements)
                {
                    cornerNodes.UnionWith(element.CornerNodeIds);
                }
                // HashSet order is unspecified, so sorting makes the numbering repeatable: corner
                // ids {5, 3, 9} and {3, 12} become [3, 5, 9, 12] and map to {3: 0, 5: 1, 9: 2, 12:
                // 3}.
                var sortedCornerNodes = cornerNodes.ToList();
                sortedCornerNodes.Sort();
                for (int index = 0; index < sortedCornerNodes.Count; index++)
                {
                    _cornerNodeIndexByIds[sortedCornerNodes[index]] = index;
                }
                return _cornerNodeIndexByIds;
            }
        }
        /// <summary>
        /// Id is assigned by whoever creates the container and is the key under which MeshManager
        /// stores it.
        /// </summary>
        public int Id { get { return _id; } }

        public string Path
        {
            get { return _path; }
        }

        /// <summary>
        /// All lookups and face queries below delegate unchanged to the wrapped mesh, so their null
        /// and error behaviour is that of the wrapped implementation.
        /// </summary>
        public IMeshRegion MeshRegionById(int refId)
        {
            return _innerMesh.MeshRegionById(refId);
        }

        public INode NodeById(int nodeId)
        {
            return _innerMesh.NodeById(nodeId);
        }

        public IElement ElementById(int elementId)
        {
            return _innerMesh.ElementById(elementId);
        }

        public IList<int> ElementIdsFromNodeIds(IEnumerable<int> nodes)
        {
            return _innerMesh.ElementIdsFromNodeIds(nodes);
        }

        public IList<int> NodeIdsFromElementIds(IEnumerable<int> elements)
        {
            return _innerMesh.NodeIdsFromElementIds(elements);
        }

        public double[] NodeXYZById(int nodeId)
        {
            return _innerMesh.NodeXYZById(nodeId);
        }

        public int[] GetTri3ExteriorFaces(out int[] elements)
        {
            return _innerMesh.GetTri3ExteriorFaces(out elements);
        }

        public int[] GetTri6ExteriorFaces(out int[] elements)
        {
            return _innerMesh.GetTri6ExteriorFaces(out elements);
        }

        public int[] GetQuad4ExteriorFaces(out int[] elements)
        {
            return _innerMesh.GetQuad4ExteriorFaces(out elements);
        }

        public int[] GetQuad8ExteriorFaces(out int[] elements)
        {
            return _innerMesh.GetQuad8ExteriorFaces(out elements);
        }

        public IList<int> NodeIds
        {
            get { return _innerMesh.NodeIds; }
        }

        public IList<INode> Nodes
        {
            get { return _innerMesh.Nodes; }
        }

        public IList<int> ElementIds
        {
            get { return _innerMesh.ElementIds; }
        }

        public IList<IElement> Elements
        {
            get { return _innerMesh.Elements; }
        }

        public int NodeCount
        {
            get { return _innerMesh.NodeCount; }
        }

        public int ElementCount
        {
            get { return _innerMesh.ElementCount; }
        }

        public string Unit
        {
            get { return _innerMesh.Unit; }
        }

        /// <summary>
        /// The flag is not stored here; reads and writes go straight to the wrapped mesh.
        /// </summary>
        public bool UseCache { get { return _innerMesh.UseCache; } set { _innerMesh.UseCache = value; } }
    }
}
