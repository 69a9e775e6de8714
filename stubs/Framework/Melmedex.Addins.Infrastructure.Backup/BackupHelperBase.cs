// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.Backup
{
    /// <summary>
    /// Keeps a copy of the files an operation is going to delete, so that they can be put back if the operation fails.
    /// The copies land in a folder of their own under the temporary directory.
    /// </summary>
    public abstract class BackupHelperBase
    {
        public abstract string OperationName { get; }

        public virtual IEnumerable<string> FilesThatAreGoingToBeDeleted { get { return new string[0]; } }

        /// <summary>Whether the helper took care of the backup itself (then the caller keeps no copies).</summary>
        public virtual bool HandledBackup() { return false; }

        /// <summary>The copies made by the last Backup, by original path.</summary>
        public IDictionary<string, string> Copies { get; } = new Dictionary<string, string>();

        public void Backup(IProtectedContext context)
        {
            string folder = Path.Combine(Path.GetTempPath(), "backup-" + OperationName + "-" + System.Guid.NewGuid().ToString("N"));
            foreach (string file in FilesThatAreGoingToBeDeleted)
            {
                if (string.IsNullOrEmpty(file) || !File.Exists(file))
                    continue;
                Directory.CreateDirectory(folder);
                string copy = Path.Combine(folder, Copies.Count + "-" + Path.GetFileName(file));
                File.Copy(file, copy);
                Copies[file] = copy;
            }
            HandledBackup();
        }

        /// <summary>Puts the copied files back where they were.</summary>
        public void Restore()
        {
            foreach (KeyValuePair<string, string> pair in Copies)
                File.Copy(pair.Value, pair.Key, true);
        }
    }
}
