/*
 * Builds one scene-graph surface plot for each exterior face type (Tri3, Tri6, Quad4, Quad8) that
 * the mesh data returns, and keeps those plots styled and refreshed with the entity. The plots are
 * made on attach. Each face list of node ids becomes a compact vertex array and an index array,
 * which go to a new SurfacePlotBuilder. The plot that comes back gets the current display mode and
 * its polygon type. The display-mode field is read when plots are built and written by the
 * property setter, so a mode chosen before or after attach reaches every plot.
 */
using System.Collections.Generic;
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Core;
using Melviren.SceneGraph.Nodes;
using Melviren.SceneGraph.Nodes.SharedTopology;
using Melviren.SceneGraph.Properties;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Graphics;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Core.Messages;
using MeshTessellation=Melmedex.ACT.Core.Graphics.MeshTessellation;

namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
    public class Mesh3D : AbstractGraphicsEntity, IMesh3D
    {
        /// <summary>
        /// Filled only by MakeSurfacePlot, with one entry for each face type whose node array is
        /// not null; it stays empty until OnAttached runs.
        /// </summary>
        private readonly List<SurfacePlot> _surfacePlots = new List<SurfacePlot>();
        private readonly IMeshData _meshData;
        /// <summary>
        /// Defaults to FillAndEdge, so plots built before any mode is set draw filled faces with
        /// edges.
        /// </summary>
        private PolygonDisplayMode _polygonDisplayMode = PolygonDisplayMode.FillAndEdge;

        /// <summary>
        /// Initializes a new instance of the <see cref="Mesh3D" /> class.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="meshData">The mesh data.</param>
        public Mesh3D(GraphicsCollection collection, IMeshData meshData) : base(collection)
        {
            _meshData = meshData;
        }

        private void MakeAllSurfacePlots()
        {
            // The element out values are discarded. A face type whose node array is null adds no
            // plot.
            MakeSurfacePlot(_meshData.GetTri3ExteriorFaces(out _), PolygonType.Tri3);
            MakeSurfacePlot(_meshData.GetTri6ExteriorFaces(out _), PolygonType.Tri6);
            MakeSurfacePlot(_meshData.GetQuad4ExteriorFaces(out _), PolygonType.Quad4);
            MakeSurfacePlot(_meshData.GetQuad8ExteriorFaces(out _), PolygonType.Quad8);
        }

        private void MakeSurfacePlot(int[] nodeIds, PolygonType polygonType)
        {
            if (nodeIds == null)
                return;

            // Begin collecting attributes
            var map = new Dictionary<int, int>();
            // One index per entry in nodeIds keeps every face and its order. Only vertex
            // coordinates are de-duplicated.
            var indexArray = new int[nodeIds.Length];
            var xyz = new List<double>();
            var nextIndex = 0;
            for (var i = 0; i < nodeIds.Length; i++)
            {
                var nodeId = nodeIds[i];
                // Example: nodeIds {7,9,4,9,7,2} maps 7→0, 9→1, 4→2, 2→3 and gives indexArray
                // {0,1,2,1,0,3}, while xyz holds 12 doubles for the four distinct nodes in
                // first-seen order.
                if(map.TryGetValue(nodeId, out var index))
                {
                    indexArray[i] = index;
                }
                else
                {
                    index = nextIndex;
                    nextIndex++;
                    map.Add(nodeId, index);
                    indexArray[i] = index;
                    // Coordinates are fetched only the first time a node appears, so position k in
                    // xyz (three doubles) always matches local index k. Only the first three
                    // components of the returned array are used.
                    var rXYZ = _meshData.NodeXYZById(nodeId);
                    xyz.Add(rXYZ[0]);
                    xyz.Add(rXYZ[1]);
                    xyz.Add(rXYZ[2]);
                }
            }

            // A fresh builder is used for each plot and tied to the collection's scene graph node,
            // which receives the plot's manifest when GetSurfacePlot runs.
            var sdb = new SurfacePlotBuilder(this.GraphicsCollection.SceneGraphNode);
            sdb.AddAttributes(xyz, indexArray);
            var surfPlot = sdb.GetSurfacePlot();

            // Every new plot starts in the stored display mode, so a mode set before attach is
            // applied to plots built later.
            surfPlot.PolygonMode = _polygonDisplayMode == PolygonDisplayMode.Edge ? PolygonMode.Wireframe
                : _polygonDisplayMode == PolygonDisplayMode.Fill ? PolygonMode.Fill : PolygonMode.FillEdges;
            surfPlot.PolygonType = polygonType;
            _surfacePlots.Add(surfPlot);
        }

        /// <summary>
        /// Touches each built plot. Before OnAttached the list is empty and this does nothing.
        /// </summary>
        public override void Redraw()
        {
            foreach (var surfacePlot in _surfacePlots)
            {
                surfacePlot.Touch();
            }
        }

        /// <summary>
        /// Order matters: plots are built, then each gets the entity's render style, then the base
        /// attach runs, and only then is everything touched by Redraw.
        /// </summary>
        protected internal override void OnAttached()
        {
            MakeAllSurfacePlots();

            foreach (var surfacePlot in _surfacePlots)
            {
                RenderStyle.Attach(surfacePlot);
            }

            base.OnAttached();
            Redraw();
        }

        /// <summary>
        /// Gets or sets the polygon display mode.
        /// </summary>
        /// <value>
        /// The polygon display mode.
        /// </value>
        public PolygonDisplayMode PolygonDisplayMode {
            get { return _polygonDisplayMode; }
            set {
                // The mode is stored first so plots built later start in it. Existing plots use
                // the same mapping as MakeSurfacePlot (Edge→Wireframe, Fill→Fill,
                // FillAndEdge→FillEdges). A value outside these three leaves existing plots
                // unchanged.
                _polygonDisplayMode = value;
                foreach (var surfacePlot in _surfacePlots)
                {
                    switch (value)
                    {
                        case PolygonDisplayMode.Edge:
                            surfacePlot.PolygonMode = PolygonMode.Wireframe;
                            break;
                        case PolygonDisplayMode.Fill:
                            surfacePlot.PolygonMode = PolygonMode.Fill;
                            break;
                        case PolygonDisplayMode.FillAndEdge:
                            surfacePlot.PolygonMode = PolygonMode.FillEdges;
                            break;
                    }
                }
            }
        }

    }
}
