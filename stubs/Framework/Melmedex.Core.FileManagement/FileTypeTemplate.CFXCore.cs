// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.FileManagement
{
    public partial class FileTypeTemplate
    {
        /// <summary>Names the command that imports a file of this type into a new system.</summary>
        public FileTypeTemplate SetImportFileCommand(Type command) { ImportCommand = command; return this; }
    }
}
