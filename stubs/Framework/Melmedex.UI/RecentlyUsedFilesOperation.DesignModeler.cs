// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;
using Melmedex.Core.DataModel;
using Melmedex.UI.Attributes;

namespace Melmedex.UI
{
    public abstract partial class RecentlyUsedFilesOperation
    {
        /// <summary>The icon shown beside a recent file: none by default.</summary>
        public virtual string GetImageName(string filePath, string fileType) { return null; }

        /// <summary>The text shown for a recent file: its path by default.</summary>
        protected virtual string GetDisplayText(string filePath, string fileType, int fileIndex) { return filePath; }

        /// <summary>The file picker's filter: the class's RecentlyUsedFiles attribute's by default, the first type chosen.</summary>
        public virtual string GetFileFilter(GuiOperationContext context, out int defaultIndex)
        {
            defaultIndex = 0;
            RecentlyUsedFilesAttribute files = (RecentlyUsedFilesAttribute)Attribute.GetCustomAttribute(GetType(), typeof(RecentlyUsedFilesAttribute));
            return files == null ? null : files.FileFilter;
        }

        /// <summary>The repository file picked from the menu; the stand-in has no repository, so none.</summary>
        protected DataReference GetRepositoryFile() { return null; }
    }
}
