// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.FileManagement
{
    public partial class FileTypeRepository
    {
        public void RegisterFileTypeTemplate(string name, Type openCommand, string description, string[] extensions)
        {
            RegisterFileTypeTemplate(name, openCommand, description, null, null, extensions);
        }
    }
}
