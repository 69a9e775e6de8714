// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class UnregisterFileCommand
    {
        /// <summary>Takes the file out of the project; the file on disk is deleted as the mode says (and only once no container keeps it, unless Now).</summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference reference, DeleteIfNotUsed mode, bool removeFromProject)
        {
            FileReference file = (FileReference)context.Project.GetDataObject(reference);
            bool unused = file.Containers.Count == 0;
            if (mode == DeleteIfNotUsed.RequireUnused && !unused) return new CommandAsyncResult(null);
            bool delete = mode == DeleteIfNotUsed.Now || unused;
            if (!removeFromProject)
            {
                if (delete && File.Exists(file.Location)) File.Delete(file.Location);
                return new CommandAsyncResult(null);
            }
            return context.InvokeAsync(new UnregisterFileCommand { Reference = reference, DeleteFile = delete });
        }

        /// <summary>Takes the file out of the project; it stays on disk unless deleteFile (keepFileUntilModified: the project does not touch it).</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference reference, bool deleteFile, bool? keepFileUntilModified)
        {
            context.InvokeAsync(new UnregisterFileCommand { Reference = reference, DeleteFile = deleteFile && keepFileUntilModified != true }).Wait();
        }
    }
}
