// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melmedex.Core.FileManagement
{
    public partial class FileTypeRepository
    {
        /// <summary>A file type whose wildcard extensions (such as "prt*") are matched by the given patterns (such as "prt(\.\d+)?").</summary>
        public void RegisterFileTypeTemplate(string name, Type openCommand, string description, string category, Type importCommand,
            string[] extensions, Dictionary<string, string> extensionPatterns)
        {
            RegisterFileTypeTemplate(name, openCommand, description, category, importCommand, extensions);
            if (extensionPatterns != null)
                foreach (var pattern in extensionPatterns) Templates[name].ExtensionPatterns[pattern.Key] = pattern.Value;
        }

        /// <summary>The file type whose extensions or extension patterns match the file's name, or null.</summary>
        public FileTypeTemplate FindTemplateOfFile(string path)
        {
            string fileName = Path.GetFileName(path ?? string.Empty);
            return Templates.Values.FirstOrDefault(t => t.Matches(fileName));
        }
    }

    public partial class FileTypeTemplate
    {
        public Dictionary<string, string> ExtensionPatterns { get; } = new Dictionary<string, string>();

        /// <summary>Whether a file's name ends with one of the type's extensions, a wildcard extension matched through its pattern.</summary>
        public bool Matches(string fileName)
        {
            if (Extensions == null) return false;
            foreach (string extension in Extensions)
            {
                string plain = extension.TrimStart('*', '.');
                string pattern;
                if (!ExtensionPatterns.TryGetValue(plain, out pattern)) pattern = Regex.Escape(plain);
                if (Regex.IsMatch(fileName, @"\." + pattern + "$", RegexOptions.IgnoreCase)) return true;
            }
            return false;
        }
    }
}
