/*
 * Locks one repository file. The given path has its separators normalized and is resolved to the
 * actual repository path. Connection, existence, version-control, lock and permission guards then
 * run, and any failure stops the command before Lock is called on the shared repository.
 */
using com.melmedex.ingress.connector.model;
using Melmedex.Core.DataSpecs;
using Melmedex.EKM.Models;
using Melmedex.EKM.Commands;

namespace Melmedex.EKM.Commands
{
    [Melmedex.Core.Commands.Command("Lock", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    public partial class LockCommand
    {
        [Melmedex.Core.Commands.Parameter(SpecType = typeof(FilePathSpec))]
        public string RepositoryPath;
        public static ModelObject ThrowIfInvalid(string path, bool refresh)
        {
            CommandHelper.ThrowIfNotConnected();
            ModelObject obj = CommandHelper.ThrowIfNotFound(path, refresh);
            CommandHelper.ThrowIfVersioned(obj, true);
            CommandHelper.ThrowIfLocked(obj, true);
            CommandHelper.ThrowIfNoPermission(obj);
            return obj;
        }

        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // Backslashes are converted before GetActualPath, so the resolution sees only forward
            // slashes. The normalized value is also written back to the RepositoryPath field.
            RepositoryPath = CommandHelper.ReplaceBackslash(RepositoryPath);
            string actualPath = Repository.GetActualPath(RepositoryPath);
            ModelObject obj = ThrowIfInvalid(actualPath, /*refresh*/true);
            RepositoryModel.Instance.Repository.Lock(obj);
        }
    }
}
