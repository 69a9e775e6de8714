// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
namespace Melviren.SceneGraph.Properties
{
    /// <summary>A value with its unit.</summary>
    public partial class Quantity<T>
    {
        public Quantity(T value, string unit) { Value = value; Unit = unit; }
        public T Value { get; private set; }
        public string Unit { get; private set; }
    }
}
