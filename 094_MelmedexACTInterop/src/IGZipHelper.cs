namespace Melmedex.ACT.Interop
{
    /// <summary>
    /// The compression helper the manager hands to the native side.
    /// </summary>
    public partial interface IGZipHelper
    {
    }
}
