// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.DataObjects
{
    public partial class FileReference
    {
        /// <summary>Whether the file is on disk.</summary>
        [Spec]
        public bool Exists { get { return File.Exists(Location); } }

        /// <summary>The file's type, where it was registered with one.</summary>
        [Spec]
        public Melmedex.Core.DataModel.DataReference FileType;
    }
}
