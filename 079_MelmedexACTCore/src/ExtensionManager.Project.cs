using System.IO;
using System.Linq;
using System.Text;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// The extensions of a project: saved with it into its extensions folder, found there again
    /// when it is resumed, and handed to another process as a buffer of their files' paths (the
    /// form InitializationFromBuffer reads).
    /// </summary>
    public partial class ExtensionManager
    {
        private byte[] _buffer = new byte[0];

        /// <summary>
        /// Writes the loaded extensions into the folder: a binary one as its package, a scripted
        /// one built into a package with the security option. An extension built not to be copied
        /// (security option 2) stays out.
        /// </summary>
        public void SaveProject(string folder, int securityOption)
        {
            Directory.CreateDirectory(folder);
            foreach (IExtensionDefinition definition in Definitions().Where(d => d.Loaded && d.SecurityOption != 2))
            {
                string target = Path.Combine(folder, definition.Name + ".wbex");
                if (definition.Format == "wbex" && File.Exists(definition.Filename))
                    File.Copy(definition.Filename, target, true);
                else
                    CompileExtension(definition, target, securityOption, null);
            }
        }

        /// <summary>
        /// Adds the extensions a resumed project carries (its extensions folder, each package
        /// unpacked into the temporary folder and read from there) and those of the project's
        /// default folder.
        /// </summary>
        public void ResumeProject(string extensionsFolder, string defaultFolder, string temporaryFolder)
        {
            if (Directory.Exists(extensionsFolder))
            {
                Directory.CreateDirectory(temporaryFolder);
                foreach (string package in Directory.GetFiles(extensionsFolder, "*.wbex"))
                {
                    string copy = Path.Combine(temporaryFolder, Path.GetFileName(package));
                    File.Copy(package, copy, true);
                    ExtractBinaryExtension(copy, Path.Combine(temporaryFolder, Path.GetFileNameWithoutExtension(package)));
                }
                extensionsFolder = temporaryFolder;
            }
            InitializeExtensionsFromFolder(extensionsFolder);
            InitializeExtensionsFromFolder(defaultFolder);
        }

        /// <summary>
        /// Prepares the buffer of the definitions' files and gives its size in bytes.
        /// </summary>
        public int PrepareBuffer(string context)
        {
            _buffer = Encoding.UTF8.GetBytes(string.Join("\n", Definitions().Select(d => d.Filename).Where(f => !string.IsNullOrEmpty(f))));
            return _buffer.Length;
        }

        public void FillBuffer(byte[] buffer)
        {
            System.Array.Copy(_buffer, buffer, System.Math.Min(_buffer.Length, buffer.Length));
        }

        private System.Collections.Generic.IEnumerable<IExtensionDefinition> Definitions()
        {
            for (int index = 1; index <= _definitions.Count; index++)
                yield return _definitions.Item(index);
        }
    }
}
