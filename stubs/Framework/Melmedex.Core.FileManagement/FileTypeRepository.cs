// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.FileManagement
{
    /// <summary>The file types the add-ins register: name, the command that opens such a file, and its extensions.</summary>
    public partial class FileTypeRepository
    {
        public FileTypeRepository() { Templates = new Dictionary<string, FileTypeTemplate>(); }

        public Dictionary<string, FileTypeTemplate> Templates { get; private set; }

        public void RegisterFileTypeTemplate(string name, Type openCommand, string description, string category, Type importCommand, string[] extensions)
        {
            // A name registered again keeps its extensions and takes on the new ones.
            FileTypeTemplate existing;
            if (Templates.TryGetValue(name, out existing)) extensions = existing.Extensions.Concat(extensions).ToArray();
            Templates[name] = new FileTypeTemplate(name, openCommand, description, category, importCommand, extensions);
        }
    }
}
