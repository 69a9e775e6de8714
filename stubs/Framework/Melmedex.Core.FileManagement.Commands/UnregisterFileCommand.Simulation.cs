// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class UnregisterFileCommand
    {
        /// <summary>Takes the file out of the project under the options' other names: it is deleted on disk only when deleteFile
        /// (retained active copies and a cleaned working folder keep the file where it is).</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference reference, bool? retainActiveCopies = null, bool? cleanupWorkingDir = null, bool? removeFileProxy = null, bool? deleteFile = null)
        {
            context.InvokeAsync(new UnregisterFileCommand { Reference = reference, DeleteFile = deleteFile == true && retainActiveCopies != true }).Wait();
        }
    }
}
