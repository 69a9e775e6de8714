// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
using Melmedex.Utilities;
using Melviren.SceneGraph.Components;
using Melviren.SceneGraph.Core;
using Melviren.SceneGraph.Properties;

namespace Melviren.SceneGraph.Nodes
{
    /// <summary>The root of a scene, with the manifests of the data its nodes share.</summary>
    public partial class SceneGraph : Node
    {
        private readonly NodeList<Manifest> manifests = new NodeList<Manifest>();
        public NodeList<Manifest> Manifests { get { return manifests; } }
    }

    /// <summary>The description of data a scene's nodes share.</summary>
    public partial class Manifest : Node { }

    public partial class Group : Node { }

    /// <summary>A node that moves, turns and scales the nodes under it by its matrix (row-major, 4 by 4).</summary>
    public partial class Transform : Node
    {
        public Transform() { Matrix = new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }; }
        public double[] Matrix { get; set; }
    }

    public partial class SceneCapabilities : Node
    {
        public float TranslucencyFactor { get; set; }
        public float SilhouetteEnhancementFactor { get; set; }
        public bool DeferredRendering { get; set; }
    }

    public partial class Camera : Node
    {
        public bool AutoFitChildren { get; set; }
        public bool AutoCenterChildren { get; set; }
    }

    public partial class Light : Node
    {
        public Vector4 Position { get; set; }
        public Color Specular { get; set; }
        public Color Diffuse { get; set; }
    }

    public partial class Lighting : Node
    {
        private readonly NodeList<Light> lights = new NodeList<Light>();
        public bool BothSides { get; set; }
        public Vector4 Ambient { get; set; }
        public NodeList<Light> Lights { get { return lights; } }
    }

    /// <summary>The axes shown in a corner, turning with the camera.</summary>
    public partial class Triad : Node
    {
        public Camera Camera { get; set; }
        public bool ShowLabels { get; set; }
    }

    /// <summary>How the nodes under it are drawn: colour, colour map, points.</summary>
    public partial class RenderStyle : Node
    {
        private readonly ColorMap colorMap = new ColorMap();
        public Color Color { get; set; }
        public ColorMap ColorMap { get { return colorMap; } }
        public PointPattern PointPattern { get; set; }
        public uint PointSize { get; set; }
    }

    /// <summary>Which topology of a model is shown and picked.</summary>
    public partial class TopologyFilter : Node
    {
        public bool IncludeFaces { get; set; }
        public bool IncludeEdges { get; set; }
        public bool IncludeVertices { get; set; }
        public bool EnablePicking { get; set; }
        public bool Interactive { get; set; }
        public bool Visible { get; set; }
    }

    /// <summary>A shape drawn at a size.</summary>
    public partial class SimpleObject : Node
    {
        public Symbol Shape { get; set; }
        public Vector3 Size { get; set; }
        public bool Animate { get; set; }
        public bool Pickable { get; set; }
    }

    public partial class Symbol : Node
    {
        public SymbolShape Shape { get; set; }
        /// <summary>The shape's file (Wavefront .obj) for a custom shape.</summary>
        public string CustomShapeFilePath { get; set; }
    }

    /// <summary>Polygons of a surface and the results on them.</summary>
    public partial class SurfacePlot : Node
    {
        public PolygonMode PolygonMode { get; set; }
        public PolygonType PolygonType { get; set; }
    }

    public partial class Viewport
    {
        public Color Background2 { get; set; }
    }
}

namespace Melviren.SceneGraph.Nodes.SharedTopology
{
    /// <summary>What of a model's topology is drawn.</summary>
    public partial class Appearance : Node
    {
        public bool DrawBoundingFaces { get; set; }
        public bool DrawBoundingEdges { get; set; }
        public bool DrawBoundingVertices { get; set; }
    }

    /// <summary>A model's parts, bodies, faces, edges and vertices.</summary>
    public partial class Definition : Node { }

    /// <summary>A model shown: its definition, appearance and filter.</summary>
    public partial class Configuration : Node
    {
        public Appearance Appearance { get; set; }
        public Definition Definition { get; set; }
        public TopologyFilter Filter { get; set; }
    }
}
