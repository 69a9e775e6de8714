using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// Finds the extensions of the extension folders and keeps their definitions. A scripted
    /// extension is an XML file with the folder of the same name beside it; a binary one is a
    /// .wbex file: a zip of its XML (extension.xml), its compiled scripts (scriptblocks.py), the
    /// product version it was built with (wbversion.txt) and its folder (files/). The manager it
    /// is initialized with (IAAPManager) reads the XML into each definition and creates the
    /// extensions the contexts load.
    /// </summary>
    public partial class ExtensionManager : _ExtensionManagerClass
    {
        private const string XmlEntry = "extension.xml";
        private const string ScriptBlocksEntry = "scriptblocks.py";
        private const string VersionEntry = "wbversion.txt";
        private const string FilesFolder = "files/";

        private readonly ExtensionDefinitionCollection _definitions = new ExtensionDefinitionCollection();
        private readonly List<string> _folders = new List<string>();
        private IAAPManager _manager;
        private string _contextName;
        private ExtensionDefinition _tempExtension;

        public IExtensionDefinitionCollection ExtensionDefinitionCollection
        {
            get { return _definitions; }
        }

        public void Initialization(IAAPManager manager, string contextName)
        {
            _manager = manager;
            _contextName = contextName;
        }

        /// <summary>
        /// Takes the definitions another process found: the buffer holds the path of each
        /// extension file, one a line.
        /// </summary>
        public void InitializationFromBuffer(IAAPManager manager, int size, byte[] buffer)
        {
            Initialization(manager, "");
            string paths = Encoding.UTF8.GetString(buffer, 0, size);
            foreach (string path in paths.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
                AddExtensionFromFile(path);
        }

        /// <summary>
        /// Adds the extensions of a folder (its .xml and .wbex files, and the packages installed there: .extz).
        /// </summary>
        public void InitializeExtensionsFromFolder(string folder)
        {
            if (!_folders.Contains(folder))
                _folders.Add(folder);
            if (!Directory.Exists(folder))
                return;
            foreach (string file in Directory.GetFiles(folder).OrderBy(file => file, StringComparer.Ordinal))
            {
                string extension = Path.GetExtension(file).ToLowerInvariant();
                if (extension == ".xml" || extension == ".wbex" || extension == ".extz")
                    AddExtensionFromFile(file);
            }
        }

        /// <summary>
        /// Creates the extension the App Builder edits; it gets its XML and folder later.
        /// </summary>
        public void CreateInternalExtension()
        {
            // An empty extension until then, read so that the App Builder's updates find its reader.
            _tempExtension = new ExtensionDefinition(null, null, "xml", "<extension version=\"1\" name=\"AppBuilder\" />", _contextName);
            _manager.ReadXmlDataModel(_tempExtension, true);
        }

        public IExtensionDefinition GetTempExtension()
        {
            return _tempExtension;
        }

        /// <summary>
        /// Reads an extension file and adds its definition, unless it is not valid.
        /// </summary>
        public IExtensionDefinition AddExtensionFromFile(string filename)
        {
            var definition = (ExtensionDefinition)ReadExtensionFile(filename);
            if (definition == null || !_manager.CheckDefinition(definition))
                return null;
            _definitions.Add(definition);
            return definition;
        }

        private ExtensionDefinition ReadScriptedExtension(string filename)
        {
            try
            {
                _manager.CheckXMLSyntax(filename);
                string folder = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename));
                var definition = new ExtensionDefinition(filename, folder, "xml", _manager.ReadXmlContent(filename), _contextName);
                return Read(definition, true);
            }
            catch (Exception e)
            {
                Log.WriteError(e.Message);
                return null;
            }
        }

        private ExtensionDefinition Read(ExtensionDefinition definition, bool modifyDefinition)
        {
            _manager.ReadXmlDataModel(definition, modifyDefinition);
            _manager.CheckExtensionName(definition.Name);
            definition.Licenses = ReadLicenses(definition.Content);
            return definition;
        }

        /// <summary>
        /// The licences the XML asks for, as "name@value" entries; the XML names no value, so
        /// each stays to be granted by the licence check.
        /// </summary>
        private static string ReadLicenses(string content)
        {
            XElement root = XDocument.Parse(content).Root;
            IEnumerable<string> names = root.Elements()
                .Where(element => element.Name.LocalName.Equals("licenses", StringComparison.OrdinalIgnoreCase))
                .Elements()
                .Select(element => (string)element.Attribute("name"))
                .Where(name => !string.IsNullOrEmpty(name));
            return string.Join(";", names.Select(name => name + "@"));
        }

        /// <summary>
        /// Reads an extension file (binary, a package of a scripted extension: a zip of its XML and folder, or a scripted
        /// extension's XML) into a definition, which is not added; null when the file is no extension.
        /// </summary>
        public IExtensionDefinition ReadExtensionFile(string filename)
        {
            // A scripted extension's XML file (one a packed extension holds) is read as the scripted folders' are.
            if (Path.GetExtension(filename).ToLowerInvariant() == ".xml")
                return ReadScriptedExtension(filename);
            try
            {
                using (var zip = new ZipFile(filename))
                {
                    string folder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(filename)), Path.GetFileNameWithoutExtension(filename));
                    // A package's XML is its extension's: the one XML entry beside the extension's folder.
                    string xml = ReadEntry(zip, XmlEntry) ?? ReadEntry(zip, zip.Cast<ZipEntry>().Select(entry => entry.Name).FirstOrDefault(name => !name.Contains("/") && name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)));
                    var definition = new ExtensionDefinition(filename, folder, "wbex", xml, _contextName);
                    definition.SetScriptBlocks(ReadEntry(zip, ScriptBlocksEntry));
                    definition.WBVersion = ReadEntry(zip, VersionEntry);
                    return Read(definition, false);
                }
            }
            catch (Exception e)
            {
                Log.WriteError(e.Message);
                return null;
            }
        }

        private static string ReadEntry(ZipFile zip, string name)
        {
            ZipEntry entry = zip.GetEntry(name);
            if (entry == null)
                return null;
            using (var reader = new StreamReader(zip.GetInputStream(entry), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Unpacks the folder of a binary extension; a package whole (its extension's folder in it).
        /// </summary>
        public void ExtractBinaryExtension(string filename, string folder)
        {
            Directory.CreateDirectory(folder);
            string prefix = Path.GetExtension(filename).ToLowerInvariant() == ".wbex" ? FilesFolder : "";
            using (var zip = new ZipFile(filename))
            {
                foreach (ZipEntry entry in zip)
                {
                    if (!entry.IsFile || !entry.Name.StartsWith(prefix, StringComparison.Ordinal))
                        continue;
                    string target = Path.GetFullPath(Path.Combine(folder, entry.Name.Substring(prefix.Length)));
                    if (!target.StartsWith(Path.GetFullPath(folder), StringComparison.Ordinal))
                        continue;
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (Stream input = zip.GetInputStream(entry))
                    using (Stream output = File.Create(target))
                        input.CopyTo(output);
                }
            }
        }

        /// <summary>
        /// Builds the binary form of a scripted extension; 0 when it succeeded.
        /// </summary>
        public int CompileExtension(IExtensionDefinition definition, string outputFile, int securityOption, string appStoreId)
        {
            using (var zip = ZipFile.Create(outputFile))
            {
                zip.BeginUpdate();
                AddEntry(zip, XmlEntry, definition.Content ?? "");
                AddEntry(zip, ScriptBlocksEntry, definition.ScriptBlocks ?? "");
                AddEntry(zip, VersionEntry, _manager.GetWBVersion() ?? "");
                if (Directory.Exists(definition.Folder))
                {
                    foreach (string file in Directory.GetFiles(definition.Folder, "*", SearchOption.AllDirectories))
                    {
                        string relative = file.Substring(definition.Folder.Length).TrimStart(Path.DirectorySeparatorChar, '/').Replace(Path.DirectorySeparatorChar, '/');
                        zip.Add(file, FilesFolder + relative);
                    }
                }
                zip.CommitUpdate();
            }
            return 0;
        }

        private static void AddEntry(ZipFile zip, string name, string content)
        {
            zip.Add(new StringDataSource(content), name);
        }

        private class StringDataSource : IStaticDataSource
        {
            private readonly byte[] _data;

            public StringDataSource(string content)
            {
                _data = Encoding.UTF8.GetBytes(content);
            }

            public Stream GetSource()
            {
                return new MemoryStream(_data);
            }
        }

        /// <summary>
        /// Marks a definition loaded, unless it asks for a licence that is not available: it is
        /// locked then.
        /// </summary>
        public void LoadExtension(IExtensionDefinition definition)
        {
            var ext = (ExtensionDefinition)definition;
            List<LicenseDefinition> missing = ext.MissingCapabilities().ToList();
            if (missing.Any())
            {
                ext.Locked = true;
                Log.WriteError(Melmedex.Core.Locale.Message.Format("The extension {0} needs the licence {1}.", ext.Name, string.Join(", ", missing.Select(license => license.Name))));
                return;
            }
            ext.Locked = false;
            ext.Loaded = true;
        }

        public void UnLoadExtension(IExtensionDefinition definition)
        {
            ((ExtensionDefinition)definition).Loaded = false;
        }

        /// <summary>
        /// The extension, read by the manager, that a context loads; it is initialized before it
        /// is handed on.
        /// </summary>
        public IExtensionInternal CreateExtension(string context, IExtensionDefinition definition)
        {
            IExtensionInternal extension = _manager.CreateExtension(context, definition);
            if (extension != null)
                extension.Init();
            return extension;
        }

        /// <summary>
        /// Reads the definitions of the extension folders again; the loaded ones stay loaded.
        /// </summary>
        public void ReloadExtensionsDefinitions()
        {
            List<IDefinitionIdentifier> loaded = ExtensionHelper.ExtensionDefinitions(this)
                .Where(definition => definition.Loaded)
                .Select(definition => definition.Identifier)
                .ToList();
            _definitions.Clear();
            foreach (string folder in _folders.ToList())
                InitializeExtensionsFromFolder(folder);
            foreach (IExtensionDefinition definition in ExtensionHelper.ExtensionDefinitions(this))
            {
                if (loaded.Any(identifier => identifier.IsEqual(definition.Identifier, true, false)))
                    LoadExtension(definition);
            }
        }

        /// <summary>
        /// Reads the XML of one definition again.
        /// </summary>
        public void ReloadExtensionDefinition(IExtensionDefinition definition)
        {
            var ext = (ExtensionDefinition)definition;
            if (ext.Format == "xml" && ext.Filename != null)
            {
                ext.Content = _manager.ReadXmlContent(ext.Filename);
                ext.ClearScriptBlocks();
            }
            Read(ext, ext.Format == "xml");
        }
    }
}
