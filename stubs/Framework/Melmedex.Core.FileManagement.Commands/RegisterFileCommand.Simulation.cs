// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class RegisterFileCommand
    {
        /// <summary>Registers the file under the options' other names: the owner (owner, ownerFileRef, referencedFile) and the
        /// file type (fileType, fileTypeRef, dataFileRef).</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, string filePath, DataReference owner = null, DataReference ownerFileRef = null, DataReference referencedFile = null, DataReference fileType = null, DataReference fileTypeRef = null, DataReference dataFileRef = null)
        {
            return InvokeAndWait(context, filePath, fileType ?? fileTypeRef ?? dataFileRef, owner ?? ownerFileRef ?? referencedFile);
        }
    }
}
