// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class UnregisterFileCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference reference, DeleteIfNotUsed deleteFile, bool forceDelete)
        {
            InvokeAsync(context, reference, deleteFile, forceDelete).Wait();
        }
    }
}
