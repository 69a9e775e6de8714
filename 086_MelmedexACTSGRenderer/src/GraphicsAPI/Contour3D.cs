/*
 * Draws a result field as colored exterior mesh faces, with an optional movable color-bar legend.
 * The constructor only stores the mesh, the value callbacks and the options. Attaching calls
 * OnAttached, which runs MakeContour3D to build one SurfacePlot per exterior-face type, fill its
 * vertices and values by result location, and widen one shared value range. The plots are parented
 * under the base render style node, so Visible, color and suspend/resume from the base class reach
 * them. Redraw touches every plot.
 */
namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Language;

	using Melviren.SceneGraph;
	using Melviren.SceneGraph.Components;
	using Melviren.SceneGraph.Nodes;
	using Melviren.SceneGraph.Properties;

	using Melmedex.ACT.Interfaces.Mesh;
	using Melmedex.ACT.Interfaces.Post;
    using Melmedex.ACT.Interfaces.Graphics.Entities;

    using Color = Melmedex.Utilities.Color;
    using Palette = Melmedex.Utilities.Palette;

    /// <summary>
    /// Represents a contour 3D.
    /// </summary>
    public class Contour3D : AbstractGraphicsEntity, IMesh3D, IGraphicsEntity
	{
		/// <summary>
		/// Holds the color bar; it stays null when withLegend is false or before attachment, which
		/// is why Visible, LegendVisible and Delete test it first.
		/// </summary>
		private Viewport legendVP;

		/// <summary>
		/// Gets the color map.
		/// </summary>
		/// <value>The color map.</value>
		public ColorMap ColorMap { get; private set; }

		/// <summary>
		/// Gets the value range.
		/// </summary>
		/// <value>The value range.</value>
		public ResultRange ResultRange { get; private set; }

		/// <summary>
		/// Filled by MakeContour3D with at most one plot per face type among Tri6, Quad4, Tri3 and
		/// Quad8; Redraw, PolygonDisplayMode and OnAttached walk this list.
		/// </summary>
		private readonly List<SurfacePlot> _meshes;
		private PolygonDisplayMode _polygonDisplayMode = PolygonDisplayMode.Fill;
        private IMeshData _meshData;
        /// <summary>
        /// Called with a node id for Node results and with an element id for Element results; a
        /// return of double.MaxValue is stored but kept out of the value range.
        /// </summary>
        private Func<int, double> _getNodalValue;
        /// <summary>
        /// Called with an element id and a node id for ElementNode results, so a node shared by two
        /// elements can carry a different value in each.
        /// </summary>
        private Func<int, int, double> _getElemNodeValue;
        private string _quantityName;
        private string _unitName;
        private ResultLocationEnum _location;
        /// <summary>
        /// When true, quadratic faces are drawn from their leading entries only: Quad8 as Quad4 and
        /// Tri6 as Tri3.
        /// </summary>
        private bool _linOnly;
        private bool _withLegend;

        /// <summary>
        /// Initializes a new instance of the <see cref="Contour3D" /> class.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="meshData">The mesh data.</param>
        /// <param name="getValue">The value function.</param>
        /// <param name="getElemNodeValue">The elemental nodal values function.</param>
        /// <param name="quantityName">The quantity name.</param>
        /// <param name="unitName">The unit name.</param>
        /// <param name="location">The result location.</param>
        /// <param name="linOnly">if set to <c>true</c> [lin only].</param>
        /// <param name="withLegend">if set to <c>true</c> a legend is displayed.</param>
        public Contour3D(GraphicsCollection collection, IMeshData meshData, Func<int, double> getValue, Func<int, int, double> getElemNodeValue,
                         string quantityName, string unitName, ResultLocationEnum location, bool linOnly = false, bool withLegend = true)
			: base(collection)
		{
            _meshes = new List<SurfacePlot>();

            _meshData = meshData;
		    _getNodalValue = getValue;
            _getElemNodeValue = getElemNodeValue;
            _quantityName = quantityName;
            _unitName = unitName;
            _location = location;
            _linOnly = linOnly;
            _withLegend = withLegend;
        }

        private void MakeContour3D()
        {
            // The gradient stops are copied from the base render style's five-color map; the min
            // and max clamp colors are set separately here.
            ColorMap colormap = GraphicsCollection.Factory.Create<ColorMap>();
            colormap.Value.MinClampColor = new Color(48, 48, 94, 50);
            colormap.Value.MaxClampColor = new Color(106, 58, 58, 50);
            colormap.Value.Colors = RenderStyle.ColorMap.Colors;
            colormap.Value.Gradient = true;
            ResultRange resultRange = GraphicsCollection.Factory.Create<ResultRange>();
            // Placeholder 0 to 1 range used while building; the end of this method replaces it
            // with the measured minimum and maximum.
            resultRange.Value = new Quantity<MinMax<double>>(new MinMax<double>(0, 1), _quantityName, _unitName);
            ColorMap = colormap;
            ResultRange = resultRange;
            if (_withLegend)
            {
                // The legend gets its own viewport attached to the renderer's main viewport, which
                // requires GraphicsCollection.Scene to be a SceneGraphComponentRenderer.
                legendVP = GraphicsCollection.Factory.Create<Viewport>("Legend VP");
                legendVP.Movable = true;
                legendVP.Resizable = true;
                legendVP.AllowProjectionChange = false;
                legendVP.AlwaysShowTitlebar = false;
                legendVP.Background = Palette.Transparent;
                legendVP.Border = new Color(0f, 0f, 0f, 0f);
                legendVP.Dimensions = RelativeViewport.FromPixelBottomRight(10.0f, 10.0f, 100.0f, 400.0f);
                ((SceneGraphComponentRenderer)GraphicsCollection.Scene).Viewport.Viewport.Attach(legendVP);
                // The color bar receives the same ColorMap and ResultRange objects that the plots
                // get below, so both read the final range set at the end of this method.
                ColorBar colorBar = GraphicsCollection.Factory.Create<ColorBar>();
                colorBar.Label = "Legend";
                colorBar.ColorMap = colormap;
                colorBar.Range = resultRange;
                colorBar.Orientation = Orientation.Vertical;
                colorBar.HAlignment = ColorBarHAlignment.Left;
                colorBar.Lockable = false;
                colorBar.TextStyle.Size = 11;
                colorBar.EditableColors = false;
                legendVP.Attach(colorBar);
            }

            // minValue greater than maxValue means that no value has been seen yet. The first
            // valid value sets both bounds, and later values widen one side. Example: values 3, 7,
            // 1 give 3..3, then 3..7, then 1..7. If no valid value appears, the range ends as
            // 1..0.
            double minValue = 1, maxValue = 0;
            // For each face type, the mesh returns flattened face node ids and, through the out
            // parameter, element ids for the same faces, stored under the same key; a null face
            // array is skipped below.
            Dictionary<PolygonType, int[]> extFaces = new Dictionary<PolygonType, int[]>();
            Dictionary<PolygonType, int[]> extFacesEltIds = new Dictionary<PolygonType, int[]>();
            int[] extFacesId;
            extFaces.Add(PolygonType.Tri6, _meshData.GetTri6ExteriorFaces(out extFacesId));
            extFacesEltIds.Add(PolygonType.Tri6, extFacesId);
            extFaces.Add(PolygonType.Quad4, _meshData.GetQuad4ExteriorFaces(out extFacesId));
            extFacesEltIds.Add(PolygonType.Quad4, extFacesId);
            extFaces.Add(PolygonType.Tri3, _meshData.GetTri3ExteriorFaces(out extFacesId));
            extFacesEltIds.Add(PolygonType.Tri3, extFacesId);
            extFaces.Add(PolygonType.Quad8, _meshData.GetQuad8ExteriorFaces(out extFacesId));
            extFacesEltIds.Add(PolygonType.Quad8, extFacesId);
            foreach (var kvp in extFaces)
            {
                if (kvp.Value != null)
                {
                    ResultsMode myResMode = ResultsMode.Nodal;
                    PolygonType itemType = kvp.Key;
                    // Only the type given to the plot changes here; kvp.Key keeps the original
                    // type, so the stride and the element-id lookup below still use the mesh's own
                    // layout.
                    if (_linOnly)
                    {
                        if (itemType == PolygonType.Quad8)
                            itemType = PolygonType.Quad4;

                        if (itemType == PolygonType.Tri6)
                            itemType = PolygonType.Tri3;
                    }
                    PolygonType type = itemType;
                    ResultRange range = resultRange;
                    ColorMap colors = colormap;
                    OutOfRangeResultsCullingMode culling = OutOfRangeResultsCullingMode.RenderMinColor;
                    // FillAndEdge maps to Both, Edge maps to Edge, and any other mode maps to
                    // Fill.
                    PolygonMode polyMode = _polygonDisplayMode == PolygonDisplayMode.Edge ? PolygonMode.Edge
                        : _polygonDisplayMode == PolygonDisplayMode.FillAndEdge ? PolygonMode.Both : PolygonMode.Fill;
                    // Element results carry one value per face (FaceVariable); ElementNode stays
                    // Nodal because every face corner gets its own vertex below, carrying its own
                    // value.
                    switch (_location)
                    {
                        case ResultLocationEnum.Node:
                            myResMode = ResultsMode.Nodal;
                            break;
                        case ResultLocationEnum.Element:
                            myResMode = ResultsMode.FaceVariable;
                            break;
                        case ResultLocationEnum.ElementNode:
                            myResMode = ResultsMode.Nodal;
                            break;
                    }

                    // The offset is the stride of one face in contourIndices, and the count is how
                    // many of those entries are drawn. With linOnly, a Quad8 face reads its first
                    // 4 of 8 entries and a Tri6 face its first 3 of 6.
                    int meshDataFaceOffset = 0, meshDataFacePtsCount = 0;
                    switch (kvp.Key)
                    {
                        case PolygonType.Quad8:
                            meshDataFaceOffset = 8;
                            if (_linOnly)
                                meshDataFacePtsCount = 4;
                            else
                                meshDataFacePtsCount = 8;
                            break;
                        case PolygonType.Quad4:
                            meshDataFaceOffset = 4;
                            meshDataFacePtsCount = 4;
                            break;
                        case PolygonType.Tri6:
                            meshDataFaceOffset = 6;
                            if (_linOnly)
                                meshDataFacePtsCount = 3;
                            else
                                meshDataFacePtsCount = 6;
                            break;
                        case PolygonType.Tri3:
                            meshDataFaceOffset = 3;
                            meshDataFacePtsCount = 3;
                            break;
                    }
                    int[] contourIndices = kvp.Value;
                    int[] elemIds = extFacesEltIds[kvp.Key]; // needed for Element and Element-Nodal data
                    Dictionary<int, int> perspectiveNodeIds = new Dictionary<int, int>();
                    // Example: 24 Quad8 entries give 3 faces, and with linOnly the indices array
                    // holds 3 × 4 = 12 vertex indices.
                    int newNbFaces = contourIndices.Count() / meshDataFaceOffset;
                    int[] indices = new int[newNbFaces * meshDataFacePtsCount];
                    List<double> coordinates = new List<double>();

                    // For Node and Element results, vertices are shared: each mesh node id gets
                    // one compact vertex index the first time it appears. Example: faces 5,7,9 and
                    // 7,9,11 give 5→0, 7→1, 9→2, 11→3, indices 0,1,2,1,2,3 and four coordinate
                    // triples.
                    if (_location != ResultLocationEnum.ElementNode)
                    {
                        int index = 0, idx = 0, possetIdx = 0;
                        for (int i = 0; i < newNbFaces; i++)
                        {
                            for (int j = 0; j < meshDataFacePtsCount; j++)
                            {
                                var oeuId = contourIndices[idx];
                                int vertId;
                                if (perspectiveNodeIds.TryGetValue(oeuId, out vertId))
                                    indices[possetIdx] = vertId;
                                else
                                {
                                    vertId = index;
                                    index++;
                                    perspectiveNodeIds.Add(oeuId, vertId);
                                    indices[possetIdx] = vertId;
                                    var coord = _meshData.NodeXYZById(oeuId);
                                    coordinates.Add(coord[0]);
                                    coordinates.Add(coord[1]);
                                    coordinates.Add(coord[2]);
                                }
                                idx++;
                                possetIdx++;
                            }
                            // Skips the face's undrawn trailing entries (zero unless linOnly cut
                            // the count), so idx lands on the next face's first entry.
                            idx += meshDataFaceOffset - meshDataFacePtsCount;
                        }
                    }
                    else
                    {
                        // ElementNode vertices are never shared: each corner's vertex index equals
                        // its position, and shared nodes get duplicate coordinates so each corner
                        // can hold its own value.
                        int idx = 0, pointIdx = 0;
                        for (int i = 0; i < newNbFaces; i++)
                        {
                            for (int j = 0; j < meshDataFacePtsCount; j++)
                            {
                                var oeuId = contourIndices[idx];
                                indices[pointIdx] = pointIdx;
                                var coord = _meshData.NodeXYZById(oeuId);
                                coordinates.Add(coord[0]);
                                coordinates.Add(coord[1]);
                                coordinates.Add(coord[2]);
                                ++idx;
                                ++pointIdx;
                            }
                            idx += meshDataFaceOffset - meshDataFacePtsCount;
                        }
                    }

                    // Coordinates are flat x,y,z triples, so this is the vertex count.
                    int newNbPts = coordinates.Count() / 3;
                    double[] loadDisplayNodalValue = null;
                    // One value per compact vertex, written at the vertex index recorded for that
                    // node id.
                    if (_location == ResultLocationEnum.Node)
                    {
                        loadDisplayNodalValue = new double[newNbPts];
                        foreach (var id in perspectiveNodeIds.Keys)
                        {
                            int vertId = perspectiveNodeIds[id];
                            double myValue = _getNodalValue(id);
                            loadDisplayNodalValue[vertId] = myValue;
                            if (myValue != double.MaxValue)
                            {
                                if (minValue > maxValue)
                                {
                                    minValue = myValue;
                                    maxValue = myValue;
                                }
                                else if (myValue > maxValue)
                                    maxValue = myValue;
                                else if (myValue < minValue)
                                    minValue = myValue;
                            }
                        }
                    }
                    else if (_location == ResultLocationEnum.Element)
                    {
                        // One value per face; the element id for face i is read at position 2 * i
                        // of elemIds, so only even positions are used.
                        loadDisplayNodalValue = new double[newNbFaces];
                        for (int i = 0; i < newNbFaces; i++)
                        {
                            int id = elemIds[2 * i];
                            double myValue = _getNodalValue(id);
                            loadDisplayNodalValue[i] = myValue;
                            if (myValue != double.MaxValue)
                            {
                                if (minValue > maxValue)
                                {
                                    minValue = myValue;
                                    maxValue = myValue;
                                }
                                else if (myValue > maxValue)
                                    maxValue = myValue;
                                else if (myValue < minValue)
                                    minValue = myValue;
                            }
                        }
                    }
                    else if (_location == ResultLocationEnum.ElementNode)
                    {
                        // Values are appended in the same face-and-corner order used to build the
                        // vertices, so value k belongs to vertex k.
                        List<double> newVals = new List<double>();
                        int idx = 0;
                        for (int i = 0; i < newNbFaces; i++)
                        {
                            int id = elemIds[2 * i];
                            for (int j = 0; j < meshDataFacePtsCount; j++)
                            {
                                int oeuId = contourIndices[idx];
                                double myValue = _getElemNodeValue(id, oeuId);
                                newVals.Add(myValue);
                                if (myValue != double.MaxValue)
                                {
                                    if (minValue > maxValue)
                                    {
                                        minValue = myValue;
                                        maxValue = myValue;
                                    }
                                    else if (myValue > maxValue)
                                        maxValue = myValue;
                                    else if (myValue < minValue)
                                        minValue = myValue;
                                }
                                ++idx;
                            }
                            idx += meshDataFaceOffset - meshDataFacePtsCount;
                        }
                        loadDisplayNodalValue = newVals.ToArray();
                    }

                    // A mesh without a unit is treated as meters for the plot's length attribute.
                    String lengthUnit = _meshData.Unit ?? "m";
                    SurfacePlotBuilder spb = new SurfacePlotBuilder(GraphicsCollection.SceneGraphNode, "Length", lengthUnit);
                    spb.AddAttributes(coordinates, indices, null, null);
                    spb.AddResultAttributes(false, loadDisplayNodalValue, _quantityName, _unitName);
                    SurfacePlot surfacePlot = spb.GetSurfacePlot();
                    // The type may be the reduced type chosen under linOnly, which matches
                    // meshDataFacePtsCount vertices per face.
                    surfacePlot.PolygonType = type;
                    surfacePlot.ColorRange = range;
                    surfacePlot.ColorMap = colors;
                    surfacePlot.OutOfRangeResultsCullingMode = culling;
                    surfacePlot.PolygonMode = polyMode;
                    surfacePlot.ResultsMode = myResMode;
                    _meshes.Add(surfacePlot);
                }
            }

            // One range spans every valid value across all face types, and all plots and the
            // legend share it.
            resultRange.Value = new Quantity<MinMax<double>>(new MinMax<double>(minValue, maxValue), _quantityName, _unitName);
        }

		/// <summary>
		/// Redraws this instance.
		/// </summary>
		public override void Redraw()
		{
			// The base class also calls this when a suspend controller resumes or when ForceResume
			// clears the controllers.
			foreach (SurfacePlot mesh in _meshes)
			{
				mesh.Touch();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="AbstractGraphicsEntity" /> is visible.
		/// </summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
		public override bool Visible
		{
			get
			{
				return RenderStyle.Enabled;
			}

			set
			{
				// After attachment the plots sit under the render style node, so this hides them;
				// the legend viewport lies outside that node and is toggled alongside.
				RenderStyle.Enabled = value;
                if (legendVP != null)
                    legendVP.Enabled = value;
			}
		}

        /// <summary>
        /// Gets or set a value indicating whether this <see cref="Contour3D"/> legend is visible.
        /// </summary>
        public bool LegendVisible
        {
            get
            {
                // Reports false when no legend was built, whatever value was set.
                return legendVP != null && legendVP.Enabled;
            }

            set
            {
                if (legendVP != null)
                    legendVP.Enabled = value;
            }
        }

        /// <summary>
        /// Detaching the root removes the plots. The legend sits in the renderer's main viewport,
        /// so it is detached from there with the same cast used to attach it.
        /// </summary>
        public override void Delete()
        {
            base.Delete();
            if (legendVP != null)
                ((SceneGraphComponentRenderer)GraphicsCollection.Scene).Viewport.Viewport.Detach(legendVP);
        }

        /// <summary>
        /// Gets or sets the polygon display mode.
        /// </summary>
        /// <value>The polygon display mode.</value>
        public PolygonDisplayMode PolygonDisplayMode
		{
			get
			{
				return _polygonDisplayMode;
			}

			set
			{
				// Applies to plots that already exist. Plots built later by MakeContour3D
				// take the value stored here.
				_polygonDisplayMode = value;
				foreach (SurfacePlot mesh in _meshes)
				{
					switch (value)
					{
						case PolygonDisplayMode.Edge:
							mesh.PolygonMode = PolygonMode.Edge;
							break;
						case PolygonDisplayMode.Fill:
							mesh.PolygonMode = PolygonMode.Fill;
							break;
						case PolygonDisplayMode.FillAndEdge:
							mesh.PolygonMode = PolygonMode.Both;
							break;
					}
				}
			}
		}
        /// <summary>
        /// Called when this instance is attached.
        /// </summary>
        protected internal override void OnAttached()
        {
            // MakeContour3D has no other caller, so the plots, color map, range and legend exist
            // only after Attach.
            MakeContour3D();
            foreach (var mesh in _meshes)
            {
                // Parenting under the render style applies its color and enabled state to each
                // plot.
                RenderStyle.Attach(mesh);
            }

            base.OnAttached();
            // Touches every newly built plot once, after they are all parented.
            Redraw();
        }
    }
}
