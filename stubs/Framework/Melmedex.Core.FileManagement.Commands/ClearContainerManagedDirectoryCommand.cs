// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Queries;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Empties a folder the project manages for a container.</summary>
    public static class ClearContainerManagedDirectoryCommand
    {
        public static void InvokeAndWait(IProtectedContext context, string directoryName, DataContainerReference container, string addinDirectory)
        {
            string path = GetContainerManagedDirectoryQuery.InvokeAndWait(context, directoryName, container, addinDirectory, null, false);
            if (Directory.Exists(path)) Directory.Delete(path, true);
        }
    }
}
