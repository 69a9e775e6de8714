namespace Melmedex.ACT.Interop
{
    /// <summary>
    /// A load of an extension, as the native side knows it.
    /// </summary>
    public interface IAAPLoad
    {
    }
}
