// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Records that the local file was imported from the repository file, as it was modified at the given time.</summary>
    public static partial class CreateRepositoryFileEntityCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, RepositoryFileInfo info, DateTime lastModified, string filePath)
        {
            return context.Project.FileManager.AddRepositoryFile(info, lastModified, filePath);
        }
    }
}
