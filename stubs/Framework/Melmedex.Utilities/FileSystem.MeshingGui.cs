// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Utilities
{
    public static partial class FileSystem
    {
        private static readonly List<string> openedFolders = new List<string>();

        /// <summary>Shows the folder in the desktop's file browser. The start has no desktop: the folders asked for are kept, in order.</summary>
        public static void OpenContainingFolder(string folder)
        {
            lock (openedFolders) openedFolders.Add(folder);
        }

        /// <summary>The folders OpenContainingFolder was asked to show.</summary>
        public static IList<string> OpenedFolders
        {
            get { lock (openedFolders) return openedFolders.ToArray(); }
        }
    }
}
