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

        /// <summary>
        /// Writes the loaded extensions into the project's extensions folder, as the security
        /// option allows, so that the project opens with them elsewhere.
        /// </summary>
        void SaveProject(string folder, int securityOption);
    }
}
