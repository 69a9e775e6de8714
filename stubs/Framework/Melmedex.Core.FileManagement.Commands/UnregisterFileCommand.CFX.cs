// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class UnregisterFileCommand
    {
        /// <summary>Takes the file out of the project when the mode allows (Now, or no container keeps it), deleting it on disk when asked.</summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference reference, DeleteIfNotUsed mode, bool deleteFile)
        {
            FileReference file = (FileReference)context.Project.GetDataObject(reference);
            if (mode != DeleteIfNotUsed.Now && file.Containers.Count > 0) return new CommandAsyncResult(null);
            return context.InvokeAsync(new UnregisterFileCommand { Reference = reference, DeleteFile = deleteFile });
        }

        /// <summary>Takes the file out of the project; it stays on disk unless deleteFile (keepFileUntilModified: the project does not touch it).</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference reference, bool deleteFile, bool? keepFileUntilModified)
        {
            context.InvokeAsync(new UnregisterFileCommand { Reference = reference, DeleteFile = deleteFile && keepFileUntilModified != true }).Wait();
        }
    }
}
