/*
 * Executes the CheckIn command: backslashes in the repository path are replaced, the path is
 * mapped through Repository.GetActualPath and passed to ThrowIfInvalid, and the ModelObject it
 * returns goes to the shared repository's Checkin along with the CheckOut flag and Comments.
 */
using System;
using System.Collections.Concurrent;
using com;
using com.melmedex.ingress.connector.model;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.EKM.Models;
using Melmedex.Utilities;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Units;

namespace Melmedex.EKM.Commands
{
    [Command("CheckIn", Exposure = ExposureLevel.UserLanguage)]
    public class CheckInCommand : CheckInInvoker, ICommand
    {
        /// <summary>
        /// The path of the file
        /// </summary>
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string RepositoryPath;

        /// <summary>
        /// Check in Comments
        /// </summary>
        [Parameter(IsOptional = true)]
        public string Comments;

        /// <summary>
        /// Should be check out after check-in
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool CheckOut;

        public void Execute(IFullContext context)
        {
            RepositoryPath = CommandHelper.ReplaceBackslash(RepositoryPath);
            var actualPath = Repository.GetActualPath(RepositoryPath);
            var path = ThrowIfInvalid(actualPath, true);
            RepositoryModel.Instance.Repository.Checkin(path, CheckOut, Comments);
            // Runs only after Checkin returns normally; if Checkin throws, the stored check-in
            // comments on RepositoryModel.Instance are left unchanged.
            RepositoryModel.Instance.CheckinComments = String.Empty;
        }

        /// <summary>
        /// The CommandHelper checks run in this fixed order, and the first one to throw ends the
        /// command; the ModelObject from ThrowIfNotFound feeds each later check except
        /// ThrowIfExtracting, which takes the path string.
        /// </summary>
        public static ModelObject ThrowIfInvalid(string path, bool refresh)
        {
            CommandHelper.ThrowIfNotConnected();
            ModelObject refDoc = CommandHelper.ThrowIfNotFound(path, refresh);
            CommandHelper.ThrowIfCannotCheckIn(refDoc);
            CommandHelper.ThrowIfVersioned(refDoc, false);
            CommandHelper.ThrowIfNotCheckedOutByUser(refDoc);
            CommandHelper.ThrowIfNoPermission(refDoc);
            CommandHelper.ThrowIfExtracting(path);
            return refDoc;
        }
    }
}
