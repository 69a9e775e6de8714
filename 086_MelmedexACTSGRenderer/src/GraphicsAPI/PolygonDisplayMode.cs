namespace Melmedex.ACT.SGRenderer.GraphicsAPI
{
    /// <summary>
    /// How to display the polygons.
    /// </summary>
    public enum PolygonDisplayMode
    {
        /// <summary>
        /// Draw edges
        /// </summary>
        Edge = 0,
        /// <summary>
        /// Fill faces
        /// </summary>
        Fill = 1,
        /// <summary>
        /// Fill faces and edge them
        /// </summary>
        FillAndEdge = 2,
    }
}
