// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.Queries;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Unregisters every file of the project in the directory, deleting them from disk if asked.</summary>
    public static partial class UnregisterDirectoryCommand
    {
        public static void InvokeAndWait(IProtectedContext context, string directory, bool deleteFiles, bool forceDelete)
        {
            foreach (DataReference file in GetFilesForDirectoryQuery.InvokeAndWait(context, directory))
                UnregisterFileCommand.InvokeAndWait(context, file, deleteFiles, forceDelete);
        }
    }
}
