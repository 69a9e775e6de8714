namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration of the Polygon Data of user elements.
    /// </summary>
    public sealed class PolygonDataCfg : Configuration
    {
        private PolygonDataCfg(nint ptr) : base(ptr)
        {
        }
    }
}
