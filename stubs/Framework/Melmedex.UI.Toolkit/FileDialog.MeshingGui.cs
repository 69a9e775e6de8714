// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Toolkit
{
    public static partial class FileDialog
    {
        /// <summary>The file picker with a chosen filter: the file comes from DialogAnswers ("Cancel" cancels); the filter stays the one given.</summary>
        public static DialogResult ShowOpenDialog(Window owner, string directoryName, string filter, int filterIndex, out string fileName, out int selectedFilterIndex)
        {
            fileName = null;
            selectedFilterIndex = filterIndex;
            return ShowOpenDialog(owner, directoryName, filter, filterIndex, ref fileName);
        }
    }
}
