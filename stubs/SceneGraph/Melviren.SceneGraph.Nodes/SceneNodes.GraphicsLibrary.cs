// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
// The data the graphics library (stubs/GraphicsLibrary) puts into the nodes it makes.

namespace Melviren.SceneGraph.Nodes
{
    public partial class Manifest
    {
        /// <summary>The quantity and unit of the coordinates the manifest's node is given in.</summary>
        public string Quantity { get; set; }
        public string Unit { get; set; }
    }

    public partial class SurfacePlot
    {
        /// <summary>Three coordinates a vertex.</summary>
        public double[] VertexCoordinates { get; set; }
        /// <summary>The vertices of each polygon, polygon after polygon.</summary>
        public int[] PolygonIndices { get; set; }
        public double[] NormalCoordinates { get; set; }
        public double[] VectorDisplacements { get; set; }
        /// <summary>The results on the front and back of the polygons, and their quantity and unit.</summary>
        public double[] FrontResults { get; set; }
        public double[] BackResults { get; set; }
        public string ResultQuantity { get; set; }
        public string ResultUnit { get; set; }
    }
}

namespace Melviren.SceneGraph.Nodes.SharedTopology
{
    public partial class Definition
    {
        /// <summary>The ids of the model's parts, bodies, faces and edges, and its vertex count.</summary>
        public int[] PartIds { get; set; }
        public int[] BodyIds { get; set; }
        public int[] FaceIds { get; set; }
        public int[] EdgeIds { get; set; }
        public int VertexCount { get; set; }
    }
}
