namespace Melmedex.Rom.Interop.Configuration
{
    /// <summary>
    /// Configuration of the Polyhedron Data of user elements.
    /// </summary>
    public sealed class PolyhedronDataCfg : Configuration
    {
        private PolyhedronDataCfg(nint ptr) : base(ptr)
        {
        }
    }
}
