// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.FileManagement
{
    /// <summary>The file types the add-ins register: name, the command that opens such a file, and its extensions.</summary>
    public partial class FileTypeRepository
    {
        public FileTypeRepository() { Templates = new Dictionary<string, FileTypeTemplate>(); }

        public Dictionary<string, FileTypeTemplate> Templates { get; private set; }

        public void RegisterFileTypeTemplate(string name, Type openCommand, string description, string category, Type importCommand, string[] extensions)
        {
            if (Templates.ContainsKey(name)) throw new ArgumentException("The file type '" + name + "' is already registered.");
            Templates.Add(name, new FileTypeTemplate(name, openCommand, description, category, importCommand, extensions));
        }
    }
}
