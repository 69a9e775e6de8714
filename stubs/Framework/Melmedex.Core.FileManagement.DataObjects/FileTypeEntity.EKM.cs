// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.DataObjects
{
    public partial class FileTypeEntity
    {
        /// <summary>The file type's icon (an image file name).</summary>
        [Spec]
        public string Icon;
    }
}
