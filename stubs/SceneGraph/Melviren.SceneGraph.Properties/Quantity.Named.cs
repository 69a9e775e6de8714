// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
namespace Melviren.SceneGraph.Properties
{
    public partial class Quantity<T>
    {
        /// <summary>A value of a named quantity (Length, Stress, ...) in a unit.</summary>
        public Quantity(T value, string quantityName, string unit) : this(value, unit) { QuantityName = quantityName; }

        public string QuantityName { get; private set; }
    }
}
