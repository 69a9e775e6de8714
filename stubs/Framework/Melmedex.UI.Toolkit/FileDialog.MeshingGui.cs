// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Toolkit
{
    public static partial class FileDialog
    {
        /// <summary>The file picker with a chosen filter, owned by a toolkit window (the host's window too, taken as one):
        /// the one picker with a list of filters.</summary>
        public static DialogResult ShowOpenDialog(Window owner, string directoryName, string filter, int filterIndex, out string fileName, out int selectedFilterIndex)
        {
            return ShowOpenDialog((object)owner, directoryName, filter, filterIndex, out fileName, out selectedFilterIndex);
        }
    }
}
