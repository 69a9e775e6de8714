// Stand-in of the scene-graph rendering library (see README): plain in-memory nodes, nothing is drawn.
namespace Melviren.SceneGraph.Properties
{
    public partial struct RelativeViewport
    {
        public bool InPixels { get; private set; }

        /// <summary>A place in pixels from the parent's bottom-left corner.</summary>
        public static RelativeViewport FromPixels(float left, float bottom, float width, float height)
        {
            return new RelativeViewport { Left = left, Bottom = bottom, Width = width, Height = height, InPixels = true };
        }

        /// <summary>A place in pixels, its offsets measured from the parent's bottom-right corner.</summary>
        public static RelativeViewport FromPixelBottomRight(float right, float bottom, float width, float height)
        {
            return new RelativeViewport { Left = right, Bottom = bottom, Width = width, Height = height, InPixels = true, FromRight = true };
        }

        public bool FromRight { get; private set; }
    }
}
