using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// An extension the extension manager found: a scripted one (an XML file and the folder of
    /// the same name beside it) or a binary one (a .wbex file, unpacked into the folder of the
    /// same name).
    /// </summary>
    public partial class ExtensionDefinition : IExtensionDefinition
    {
        private readonly List<KeyValuePair<string, string>> _scriptBlocks = new List<KeyValuePair<string, string>>();

        public ExtensionDefinition(string filename, string folder, string format, string content, string assosiatedContext)
        {
            Filename = filename;
            Folder = folder;
            Format = format;
            Content = content;
            AssosiatedContext = assosiatedContext;
            Name = "";
        }

        public string Name { get; set; }

        /// <summary>
        /// The copy option the extension was built with; 0 (it may be copied) unless set.
        /// </summary>
        public int SecurityOption { get; set; }

        public string Description { get; set; }

        public string Author { get; set; }

        public IDefinitionIdentifier Identifier
        {
            get { return new DefinitionIdentifier(Name, Guid, ShortId, Format, Version.Major, Version.Minor); }
        }

        public DefinitionVersion Version { get; set; }

        public string Guid { get; set; }

        public string ShortId { get; set; }

        public bool HasGuidTag { get; set; }

        public bool HasShortIdAttribute { get; set; }

        public bool Masked { get; set; }

        public bool Loaded { get; internal set; }

        public bool Locked { get; internal set; }

        public string Folder { get; set; }

        public string Filename { get; private set; }

        public string Format { get; private set; }

        public string Content { get; set; }

        public string Licenses { get; set; }

        public string WBVersion { get; internal set; }

        public string ScriptBlocks
        {
            get
            {
                if (_binaryScriptBlocks != null)
                    return _binaryScriptBlocks;
                var blocks = new StringBuilder();
                foreach (KeyValuePair<string, string> block in _scriptBlocks)
                    blocks.AppendLine(block.Value);
                return blocks.ToString();
            }
        }

        private string _binaryScriptBlocks;

        /// <summary>
        /// The compiled scripts a binary extension carries.
        /// </summary>
        internal void SetScriptBlocks(string scriptBlocks)
        {
            _binaryScriptBlocks = scriptBlocks;
        }

        /// <summary>
        /// Keeps a compiled script; a script read again replaces the earlier copy.
        /// </summary>
        public void AddScriptBlock(string filename, string content)
        {
            _scriptBlocks.RemoveAll(block => block.Key == filename);
            _scriptBlocks.Add(new KeyValuePair<string, string>(filename, content));
        }

        internal void ClearScriptBlocks()
        {
            _scriptBlocks.Clear();
        }

        public string AssosiatedContext { get; private set; }
    }

    /// <summary>
    /// The definitions an extension manager knows, indexed from 1 as its callers read them.
    /// </summary>
    public class ExtensionDefinitionCollection : IExtensionDefinitionCollection
    {
        private readonly List<IExtensionDefinition> _definitions = new List<IExtensionDefinition>();

        public int Count
        {
            get { return _definitions.Count; }
        }

        public IExtensionDefinition Item(int index)
        {
            return _definitions[index - 1];
        }

        public IExtensionDefinition Find(IDefinitionIdentifier identifier, bool matchFormat, bool matchVersion)
        {
            return _definitions.FirstOrDefault(definition => definition.Identifier.IsEqual(identifier, matchFormat, matchVersion));
        }

        /// <summary>
        /// The definition with the unique id (the GUID, else the name) and format; of the version
        /// asked, or the newest that is not older unless the version must match.
        /// </summary>
        public IExtensionDefinition Query(string uniqueId, string format, DefinitionVersion version, bool matchFormat, bool matchVersion)
        {
            var wanted = new DefinitionIdentifier(uniqueId, null, null, format, version.Major, version.Minor);
            return _definitions
                .Where(definition => definition.Identifier.UniqueId == uniqueId || definition.Name == uniqueId)
                .Where(definition => !matchFormat || definition.Format == format)
                .Where(definition => matchVersion
                    ? definition.Version.Major == wanted.Version.Major && definition.Version.Minor == wanted.Version.Minor
                    : !new DefinitionIdentifier(uniqueId, null, null, format, definition.Version.Major, definition.Version.Minor).IsOlder(wanted, false))
                .OrderByDescending(definition => definition.Version.Major)
                .ThenByDescending(definition => definition.Version.Minor)
                .FirstOrDefault();
        }

        public IExtensionDefinition FindEqualOrNewer(IDefinitionIdentifier identifier, bool matchFormat)
        {
            return _definitions
                .Where(definition => definition.Identifier.IsEqualOrNewer(identifier, matchFormat))
                .OrderByDescending(definition => definition.Version.Major)
                .ThenByDescending(definition => definition.Version.Minor)
                .FirstOrDefault();
        }

        public bool Contains(IDefinitionIdentifier identifier, bool matchFormat, bool matchVersion)
        {
            return Find(identifier, matchFormat, matchVersion) != null;
        }

        public bool ContainsEqualOrNewer(IDefinitionIdentifier identifier, bool matchFormat)
        {
            return FindEqualOrNewer(identifier, matchFormat) != null;
        }

        public void RemoveFromId(IDefinitionIdentifier identifier)
        {
            _definitions.RemoveAll(definition => definition.Identifier.IsEqual(identifier, true, true));
        }

        internal void Add(IExtensionDefinition definition)
        {
            _definitions.Add(definition);
        }

        internal void Clear()
        {
            _definitions.Clear();
        }
    }
}
