// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
namespace Melviren.SceneGraph.Properties
{
    public partial struct Vector3
    {
        public Vector3(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public double x, y, z;
    }

    public partial struct Vector4
    {
        public Vector4(double x, double y, double z, double w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public double x, y, z, w;
    }

    /// <summary>A position on the screen, in pixels.</summary>
    public partial struct Pos
    {
        public Pos(int x, int y) { this.x = x; this.y = y; }
        public int x, y;
    }
}
