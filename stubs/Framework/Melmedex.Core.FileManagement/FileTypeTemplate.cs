// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.FileManagement
{
    public partial class FileTypeTemplate
    {
        public FileTypeTemplate(string name, Type openCommand, string description, string category, Type importCommand, string[] extensions)
        {
            Name = name;
            OpenCommand = openCommand;
            Description = description;
            Category = category;
            ImportCommand = importCommand;
            Extensions = extensions;
        }

        public string Name { get; private set; }
        public Type OpenCommand { get; private set; }
        public string Description { get; private set; }
        public string Category { get; private set; }
        public Type ImportCommand { get; private set; }
        public string[] Extensions { get; private set; }
    }
}
