// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class RegisterFileCommand
    {
        /// <summary>Registers a local file of no particular file type, owned by no entity.</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, string FilePath)
        {
            return InvokeAndWait(context, FilePath, null, null);
        }
    }
}
