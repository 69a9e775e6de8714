/*
 * Executes the RemoveFromVersionControl command in the same way the CheckIn command checks in: the
 * path is normalized and mapped, ThrowIfInvalid validates it, and the returned ModelObject is
 * handed to the shared repository's RemoveFromVersionControl.
 */
using System.Collections.Concurrent;
using com;
using com.melmedex.ingress.connector.model;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.EKM.Models;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Units;

namespace Melmedex.EKM.Commands
{
    [Command("RemoveFromVersionControl", Exposure = ExposureLevel.UserLanguage)]
    public class RemoveFromVersionControlCommand : RemoveFromVersionControlInvoker, ICommand
    {
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string RepositoryPath;

        public void Execute(IFullContext context)
        {
            RepositoryPath = CommandHelper.ReplaceBackslash(RepositoryPath);
            var actualPath = Repository.GetActualPath(RepositoryPath);
            var path = ThrowIfInvalid(actualPath, true);
            RepositoryModel.Instance.Repository.RemoveFromVersionControl(path);
        }

        /// <summary>
        /// Uses the same checks as the check-in validation except ThrowIfCannotCheckIn, and runs
        /// ThrowIfCannotRemoveFromVersionControl last; ThrowIfVersioned is again called with false,
        /// and refresh is passed through to ThrowIfNotFound.
        /// </summary>
        public static ModelObject ThrowIfInvalid(string path, bool refresh)
        {
            CommandHelper.ThrowIfNotConnected();
            ModelObject refDoc = CommandHelper.ThrowIfNotFound(path, refresh);
            CommandHelper.ThrowIfVersioned(refDoc, false);
            CommandHelper.ThrowIfNotCheckedOutByUser(refDoc);
            CommandHelper.ThrowIfNoPermission(refDoc);
            CommandHelper.ThrowIfExtracting(path);
            CommandHelper.ThrowIfCannotRemoveFromVersionControl(refDoc);
            return refDoc;
        }
    }
}
