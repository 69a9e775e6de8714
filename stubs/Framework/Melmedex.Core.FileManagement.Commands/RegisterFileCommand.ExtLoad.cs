// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class RegisterFileCommand
    {
        /// <summary>Registers a local file of the given registered file type.</summary>
        public static DataReference InvokeAndWait(IQueryContext context, string FilePath, DataReference registeredFileType)
        {
            return InvokeAndWait((IProtectedContext)context, FilePath, null, null);
        }
    }
}
