/*
 * Wraps a base mesh so that node coordinates can be replaced, for example by a deformed shape,
 * while elements, ids, regions and face queries still come from the base mesh. ReplaceNodes builds
 * new nodes from a flat coordinate array, and NodeById finds them through a static id-to-index
 * map. That map and the sorted corner-node list are static: the first instance fills them from its
 * base mesh, and every later instance reuses them.
 */
using Melmedex.ACT.Interfaces.Mesh;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.DesignXplorer.RomViewer.Mesh
{
    public class DynamicMesh : IMeshData
    {
        /// <summary>
        /// These are filled only while still null, so later instances keep the values computed from
        /// whichever base mesh came first.
        /// </summary>
        public static List<int> CornerNodeIds;
        public static Dictionary<int, int> IndexByIds;

        private readonly IMeshData _baseMesh;
        /// <summary>
        /// This stays null until ReplaceNodes runs, so Nodes and NodeById depend on that call
        /// having been made.
        /// </summary>
        private IList<INode> _nodes;

        public DynamicMesh(IMeshData baseMesh)
        {
            // This is assigned before the lookups, because FindCornerNodeIds reads _baseMesh.
            _baseMesh = baseMesh;
            if (CornerNodeIds == null)
            {
                FindCornerNodeIds();
            }
            if (IndexByIds == null)
            {
                FindIndexByIds(baseMesh.NodeIds);
            }
        }

        private void FindCornerNodeIds()
        {
            // The set merges corner nodes shared by neighbouring elements, so each id appears
            // once, and the list is then sorted ascending.
            var cornerNodes = new HashSet<int>();
            foreach (var element in _baseMesh.Elements)
            {
                cornerNodes.UnionWith(element.CornerNodeIds);
            }
            CornerNodeIds = cornerNodes.ToList();
            CornerNodeIds.Sort();
        }

        private void FindIndexByIds(IList<int> nodeIds)
        {
            // This maps each node id to its position in NodeIds; if an id occurred twice, the
            // later index would win.
            IndexByIds = new Dictionary<int, int>();
            for (int index = 0; index < nodeIds.Count; index++)
            {
                IndexByIds[nodeIds[index]] = index;
            }
        }

        /// <summary>
        /// The coordinates are laid out as all X values, then all Y values, then all Z values. With
        /// two nodes, [x0,x1,y0,y1,z0,z1] gives node 1 X=coords[1], Y=coords[3] and Z=coords[5].
        /// The array needs at least 3 × the node count entries. Each new node starts as a
        /// ModifiableNode built from the original node.
        /// </summary>
        public void ReplaceNodes(IList<double> coords)
        {
            var originNodes = _baseMesh.Nodes;
            var offset = originNodes.Count;
            var nodes =
                originNodes.Select((origin, i) =>
                                       (INode)new ModifiableNode(origin)
                                       {
                                           X = coords[i],
                                           Y = coords[i + offset],
                                           Z = coords[i + 2 * offset]
                                       })
                        .ToList();
            SetNewNodes(nodes);
        }

        private void SetNewNodes(IList<INode> newNodes)
        {
            // The replacement must match the base mesh's NodeCount so that IndexByIds positions
            // line up with it; otherwise a bare Exception is thrown.
            if (newNodes.Count != _baseMesh.NodeCount)
                throw new Exception();
            _nodes = newNodes;
        }

        /// <summary>
        /// Returns a new three-element array [X, Y, Z] copied from the replaced node.
        /// </summary>
        public double[] NodeXYZById(int nodeId)
        {
            var ptCoords = new double[3];
            var nd = NodeById(nodeId);
            ptCoords[0] = nd.X;
            ptCoords[1] = nd.Y;
            ptCoords[2] = nd.Z;

            return ptCoords;
        }
        #region IMeshData

        public IList<INode> Nodes => _nodes;

        /// <summary>
        /// Looks up the id's position in the static map and returns the replaced node at that
        /// position, or null for an unknown id.
        /// </summary>
        public INode NodeById(int nodeId)
        {
            int index;
            if (IndexByIds.TryGetValue(nodeId, out index))
                return _nodes[index];
            return null;
        }

        /// <summary>
        /// All members from here on delegate to the base mesh, so only node positions differ from
        /// it.
        /// </summary>
        public IMeshRegion MeshRegionById(int refId)
        {
            return _baseMesh.MeshRegionById(refId);
        }

        public IElement ElementById(int elementId)
        {
            return _baseMesh.ElementById(elementId);
        }

        public IList<int> ElementIdsFromNodeIds(IEnumerable<int> nodes)
        {
            return _baseMesh.ElementIdsFromNodeIds(nodes);
        }

        public IList<int> NodeIdsFromElementIds(IEnumerable<int> elements)
        {
            return _baseMesh.NodeIdsFromElementIds(elements);
        }

        public int[] GetTri3ExteriorFaces(out int[] elements)
        {
            return _baseMesh.GetTri3ExteriorFaces(out elements);
        }

        public int[] GetTri6ExteriorFaces(out int[] elements)
        {
            return _baseMesh.GetTri6ExteriorFaces(out elements);
        }

        public int[] GetQuad4ExteriorFaces(out int[] elements)
        {
            return _baseMesh.GetQuad4ExteriorFaces(out elements);
        }

        public int[] GetQuad8ExteriorFaces(out int[] elements)
        {
            return _baseMesh.GetQuad8ExteriorFaces(out elements);
        }

        public IList<int> NodeIds => _baseMesh.NodeIds;

        public IList<int> ElementIds => _baseMesh.ElementIds;

        public IList<IElement> Elements => _baseMesh.Elements;

        public int NodeCount => _baseMesh.NodeCount;

        public int ElementCount => _baseMesh.ElementCount;

        public string Unit => _baseMesh.Unit;

        public bool UseCache
        {
            get { return _baseMesh.UseCache; }
            set { _baseMesh.UseCache = value; }
        }

        #endregion
    }
}
