// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class RegisterFileCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, string FilePath, DataReference FileType)
        {
            return InvokeAndWait(context, FilePath, FileType, null);
        }
    }
}
