namespace Melmedex.ACT.Interop
{
    /// <summary>
    /// The extension definitions an extension manager knows, indexed from 1.
    /// </summary>
    public interface IExtensionDefinitionCollection
    {
        int Count { get; }

        IExtensionDefinition Item(int index);

        /// <summary>
        /// The definition with the identifier, comparing the format and the version as asked.
        /// </summary>
        IExtensionDefinition Find(IDefinitionIdentifier identifier, bool matchFormat, bool matchVersion);

        /// <summary>
        /// The definition of the unique id and format, of the version or newer unless it must match.
        /// </summary>
        IExtensionDefinition Query(string uniqueId, string format, DefinitionVersion version, bool matchFormat, bool matchVersion);

        /// <summary>
        /// The definition with the identifier, or of a newer version.
        /// </summary>
        IExtensionDefinition FindEqualOrNewer(IDefinitionIdentifier identifier, bool matchFormat);

        void RemoveFromId(IDefinitionIdentifier identifier);

        /// <summary>
        /// Whether a definition of the identifier is there (of its format and version where asked).
        /// </summary>
        bool Contains(IDefinitionIdentifier identifier, bool matchFormat, bool matchVersion);

        /// <summary>
        /// Whether a definition of the identifier, of its version or a newer one, is there.
        /// </summary>
        bool ContainsEqualOrNewer(IDefinitionIdentifier identifier, bool matchFormat);
    }
}
