// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
namespace Melviren.SceneGraph.Properties
{
    /// <summary>A range from Min to Max.</summary>
    public partial struct MinMax<T>
    {
        public MinMax(T min, T max) { Min = min; Max = max; }
        public T Min { get; private set; }
        public T Max { get; private set; }
    }
}
