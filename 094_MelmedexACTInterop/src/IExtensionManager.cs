namespace Melmedex.ACT.Interop
{
    /// <summary>
    /// The manager of the extension definitions found in the extension folders.
    /// </summary>
    public interface IExtensionManager
    {
        IExtensionDefinitionCollection ExtensionDefinitionCollection { get; }

        /// <summary>
        /// Builds the binary (.wbex) form of a scripted extension; 0 when it succeeded.
        /// </summary>
        int CompileExtension(IExtensionDefinition definition, string outputFile, int securityOption, string appStoreId);
    }
}
