// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.FileManagement
{
    public partial class FileTypeRepository
    {
        public void RegisterFileTypeTemplate(string name, Type openCommand, string description, string category, Type importCommand, string extension)
        {
            RegisterFileTypeTemplate(name, openCommand, description, category, importCommand, new[] { extension });
        }
    }
}
