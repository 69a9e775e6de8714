// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.ObjectModel;
using Melmedex.Core.FileManagement;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI
{
    public abstract partial class RecentlyUsedFilesOperation
    {
        /// <summary>The file to open: set by the menu (a recent file, or the one browsed for) before Invoke.</summary>
        private string path;

        /// <summary>The recently-used-file type of that file.</summary>
        private string recentFileType;

        public void SetPath(string path) { this.path = path; }

        protected void SetRecentFileType(string fileType) { recentFileType = fileType; }

        /// <summary>The type of the file to open: the one set, else the key of the class's RecentlyUsedFiles attribute.</summary>
        protected string GetRecentFileType()
        {
            if (recentFileType != null) return recentFileType;
            RecentlyUsedFilesAttribute files = (RecentlyUsedFilesAttribute)Attribute.GetCustomAttribute(GetType(), typeof(RecentlyUsedFilesAttribute));
            return files == null ? GetType().Name : files.Key;
        }

        /// <summary>The recently-used-file types the operation lists: its attribute's key by default.</summary>
        public virtual ReadOnlyCollection<string> GetFileTypes()
        {
            return new ReadOnlyCollection<string>(new[] { GetRecentFileType() });
        }

        /// <summary>The menu's "Browse...": asks the file picker (the attribute's filter) for the file; null where cancelled.</summary>
        public virtual string GetBrowseFilePath(GuiOperationContext context)
        {
            RecentlyUsedFilesAttribute files = (RecentlyUsedFilesAttribute)Attribute.GetCustomAttribute(GetType(), typeof(RecentlyUsedFilesAttribute));
            string key = GetRecentFileType();
            string file = null;
            if (FileDialog.ShowOpenDialog(UIManager.Instance.MainWindow, RecentlyUsedFilesManager.GetLastDirectory(key), files == null ? null : files.FileFilter, 0, ref file) != DialogResult.OK)
                return null;
            RecentlyUsedFilesManager.AddFile(file, key);
            return file;
        }

        /// <summary>
        /// What the menu does before Invoke where the operation has a browse step of its own: asks it
        /// for the file and sets it; false where no file was chosen. Other operations ask for their
        /// file in Invoke (GetPath).
        /// </summary>
        internal bool Browse(GuiOperationContext context)
        {
            if (GetType().GetMethod("GetBrowseFilePath").DeclaringType == typeof(RecentlyUsedFilesOperation)) return true;
            string file = GetBrowseFilePath(context);
            if (string.IsNullOrEmpty(file)) return false;
            SetPath(file);
            return true;
        }
    }
}
