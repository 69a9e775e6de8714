namespace Melmedex.ACT.Interop
{
    /// <summary>
    /// An extension created for a context by the manager.
    /// </summary>
    public partial interface IExtensionInternal
    {
    }
}
