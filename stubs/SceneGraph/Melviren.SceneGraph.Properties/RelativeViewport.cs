// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
namespace Melviren.SceneGraph.Properties
{
    /// <summary>A viewport's place in its parent, as fractions of the parent's size from its bottom-left corner.</summary>
    public partial struct RelativeViewport
    {
        public float Left { get; private set; }
        public float Bottom { get; private set; }
        public float Width { get; private set; }
        public float Height { get; private set; }

        public static RelativeViewport FromFractionsBottomLeft(float left, float bottom, float width, float height)
        {
            return new RelativeViewport { Left = left, Bottom = bottom, Width = width, Height = height };
        }

        /// <summary>Offsets measured from the parent's top-right corner.</summary>
        public static RelativeViewport FromFractionsTopRight(float left, float bottom, float width, float height)
        {
            return FromFractionsBottomLeft(1f - left - width, 1f - bottom - height, width, height);
        }
    }
}
