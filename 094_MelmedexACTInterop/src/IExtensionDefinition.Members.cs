namespace Melmedex.ACT.Interop
{
    /// <summary>
    /// What an extension manager knows of an extension: where it is, its format ("xml" for a
    /// scripted extension, "wbex" for a binary one), what its XML tells (filled by
    /// IAAPManager.ReadXmlDataModel) and whether it is loaded.
    /// </summary>
    public partial interface IExtensionDefinition
    {
        string Name { get; set; }

        string Description { get; set; }

        string Author { get; set; }

        IDefinitionIdentifier Identifier { get; }

        DefinitionVersion Version { get; set; }

        string Guid { get; set; }

        string ShortId { get; set; }

        bool HasGuidTag { get; set; }

        bool HasShortIdAttribute { get; set; }

        bool Masked { get; set; }

        bool Loaded { get; }

        /// <summary>
        /// True when the extension asks for a licence that is not available.
        /// </summary>
        bool Locked { get; }

        string Folder { get; set; }

        string Filename { get; }

        string Format { get; }

        /// <summary>
        /// The XML of the extension.
        /// </summary>
        string Content { get; set; }

        /// <summary>
        /// The licences the extension asks for, "name@value" separated by ';'.
        /// </summary>
        string Licenses { get; }

        /// <summary>
        /// Version of the product a binary extension was built with.
        /// </summary>
        string WBVersion { get; }

        /// <summary>
        /// The compiled scripts of the extension.
        /// </summary>
        string ScriptBlocks { get; }

        void AddScriptBlock(string filename, string content);

        /// <summary>
        /// The context the extension is meant for.
        /// </summary>
        string AssosiatedContext { get; }
    }
}
