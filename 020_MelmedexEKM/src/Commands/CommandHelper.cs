/*
 * Guard methods that commands call before acting on a repository object. Each one throws, with a
 * message built by Message.Format, when its condition fails, and otherwise returns nothing or the
 * object it looked up. Most checks read shared state through RepositoryModel.Instance or the
 * static Repository helpers, so callers such as LockCommand run ThrowIfNotConnected first.
 * ThrowIfNotFound turns a path into the ModelObject that the later object checks take as input.
 */
using System;
using System.IO;
using com.melmedex.ingress.connector.model;
using Melmedex.Core.Locale;
using Melmedex.EKM.Models;

namespace Melmedex.EKM.Commands
{
    public static class CommandHelper
    {
        public static void ThrowIfNotConnected()
        {
            if (!RepositoryModel.Instance.IsConnectionOpen())
            {
                throw new InvalidOperationException(Message.Format("No repository connection is open."));
            }
        }

        /// <summary>
        /// Only null and the empty string fail, so a whitespace-only value passes. paramName
        /// becomes both the exception's ParamName and the subject of its message.
        /// </summary>
        public static void ThrowIfEmpty(string path, string paramName)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException(paramName, Message.Format("{0} could not be empty.", paramName));
            }
        }

        /// <summary>
        /// The path and refresh flag go to the shared repository model. A null result becomes
        /// FileNotFoundException, and a non-null object is returned so later guards can check it.
        /// </summary>
        public static ModelObject ThrowIfNotFound(string path, bool refresh)
        {
            ModelObject obj = RepositoryModel.Instance.GetObject(path, refresh);
            if (obj == null)
            {
                throw new FileNotFoundException(Message.Format("{0} does not exist on repository.", path));
            }
            return obj;
        }

        /// <summary>
        /// The flag names the state that is rejected: true throws when the object is already under
        /// version control, and false throws when it is not.
        /// </summary>
        public static void ThrowIfVersioned(ModelObject obj, bool versioned)
        {
            if (versioned)
            {
                if (obj.IsUnderVersionControl())
                {
                    throw new InvalidOperationException(Message.Format("File is under version control."));
                }
            }
            else
            {
                if (!obj.IsUnderVersionControl())
                {
                    throw new InvalidOperationException(Message.Format("File is not under version control."));
                }
            }
        }

        /// <summary>
        /// Same pattern as ThrowIfVersioned: true rejects an object that is already locked, and
        /// false rejects an unlocked one.
        /// </summary>
        public static void ThrowIfLocked(ModelObject obj, bool locked)
        {
            if (locked)
            {
                if(Repository.IsLocked(obj))
                {
                    throw new InvalidOperationException(Message.Format("File is already locked."));
                }
            }
            else
            {
                if(!Repository.IsLocked(obj))
                {
                    throw new InvalidOperationException(Message.Format("File is not locked."));
                }
            }
        }

        public static void ThrowIfNoPermission(ModelObject obj)
        {
            if (!RepositoryModel.Instance.Repository.HasUserModifyPermission(obj))
            {
                throw new InvalidOperationException(Message.Format("Current user does not have modify permission."));
            }
        }

        /// <summary>
        /// An unlocked object passes at once. For a locked one, the checked-out user name must
        /// equal RepositoryModel.Instance.User exactly, using ordinal, case-sensitive string
        /// comparison.
        /// </summary>
        public static void ThrowIfNotLockedByUser(ModelObject obj)
        {
            if (!Repository.IsLocked(obj)) return;
            string userName = Repository.GetCheckedOutUserName(obj);
            if (userName != RepositoryModel.Instance.User)
            {
                throw new InvalidOperationException(Message.Format("File is locked by another user."));
            }
        }

        /// <summary>
        /// There is no lock precondition here, so a null or empty checked-out name also throws
        /// unless the current user value equals it.
        /// </summary>
        public static void ThrowIfNotCheckedOutByUser(ModelObject obj)
        {
            string userName = Repository.GetCheckedOutUserName(obj);
            if (userName != RepositoryModel.Instance.User)
            {
                throw new InvalidOperationException(Message.Format("File is not checked out by current user."));
            }
        }

        /// <summary>
        /// Passes when nobody holds the checkout (null or empty name) or when the current user
        /// holds it. A checkout under any other name throws.
        /// </summary>
        public static void ThrowIfCheckedOut(ModelObject obj)
        {
            string userName = Repository.GetCheckedOutUserName(obj);
            if(!string.IsNullOrEmpty(userName) && userName != RepositoryModel.Instance.User)
            {
                throw new InvalidOperationException(Message.Format("File is already checked out."));
            }
        }

        public static void ThrowIfCannotCheckOut(ModelObject obj)
        {
            if (!Repository.HasCheckoutPermission(obj))
            {
                throw new InvalidOperationException(Message.Format("Current user does not have check out permission."));
            }
        }

        public static void ThrowIfExtracting(string path)
        {
            if (RepositoryModel.Instance.Repository.IsDataExtractionPending(path))
            {
                throw new InvalidOperationException(Message.Format("File is extracting on server."));
            }
        }

        public static void ThrowIfCannotRemoveFromVersionControl(ModelObject obj)
        {
            if (!RepositoryModel.Instance.Repository.CanRemoveFromVersionControl(obj))
            {
                throw new InvalidOperationException(Message.Format("File parent is also under version control."));
            }
        }

        public static void ThrowIfCannotCheckIn(ModelObject obj)
        {
            if (!RepositoryModel.Instance.Repository.IsCheckinApplicable(obj))
            {
                throw new InvalidOperationException(Message.Format("File check in is not applicable."));
            }
        }

        public static void ThrowIfCannotDownload(ModelObject obj)
        {
            if (!Repository.HasEffectiveDownloadPermission(obj))
            {
                throw new InvalidOperationException(Message.Format("Current user does not have download permission."));
            }
        }

        public static void ThrowIfRemote(ModelObject obj)
        {
            if (RepositoryModel.Instance.Repository.IsRemote(obj))
            {
                throw new InvalidOperationException(Message.Format("File is located in a remote folder."));
            }
        }

        /// <summary>
        /// Turns every backslash into a forward slash, so folder\sub\a.txt becomes
        /// folder/sub/a.txt. A path without backslashes comes back unchanged.
        /// </summary>
        public static string ReplaceBackslash(string repoPath)
        {
            if (repoPath.Contains(@"\"))
            {
                repoPath = repoPath.Replace(@"\", "/");
            }
            return repoPath;
        }
    }
}
