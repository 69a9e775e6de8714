// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class UnregisterFileCommand
    {
        /// <summary>Takes the file out of the project, deleting it where asked and nothing else uses it; forced, it is deleted anyway.</summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference reference, DeleteIfNotUsed deleteFile, bool forceDelete)
        {
            return context.InvokeAsync(new UnregisterFileCommand { Reference = reference, DeleteFile = deleteFile != DeleteIfNotUsed.False, ForceDelete = forceDelete });
        }
    }
}
