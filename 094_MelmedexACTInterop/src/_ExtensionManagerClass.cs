namespace Melmedex.ACT.Interop
{
    /// <summary>
    /// The extension manager as its class exposes it.
    /// </summary>
    public interface _ExtensionManagerClass : IExtensionManager
    {
        /// <summary>
        /// The extension the App Builder edits, which stands in no extension folder.
        /// </summary>
        IExtensionDefinition GetTempExtension();
    }
}
