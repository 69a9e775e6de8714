// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.FileManagement;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI
{
    /// <summary>An operation that opens a file: GetPath asks the file picker (filter and key from the class's RecentlyUsedFiles attribute) and remembers the file.</summary>
    public abstract partial class RecentlyUsedFilesOperation : GuiOperation
    {
        protected string GetPath()
        {
            if (this.path != null) return this.path;
            RecentlyUsedFilesAttribute files = (RecentlyUsedFilesAttribute)Attribute.GetCustomAttribute(GetType(), typeof(RecentlyUsedFilesAttribute));
            string key = files == null ? GetType().Name : files.Key;
            string path = null;
            if (FileDialog.ShowOpenDialog(UIManager.Instance.MainWindow, RecentlyUsedFilesManager.GetLastDirectory(key), files == null ? null : files.FileFilter, 0, ref path) != DialogResult.OK)
                throw new OperationCanceledException("No file was chosen.");
            RecentlyUsedFilesManager.AddFile(path, key);
            return path;
        }
    }
}
