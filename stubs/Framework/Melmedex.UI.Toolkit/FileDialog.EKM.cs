// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public static partial class FileDialog
    {
        /// <summary>The picker for several files: the answer holds the files, separated by ';'.</summary>
        public static DialogResult ShowOpenFilesDialog(object owner, string directoryName, string filter, int style, out string[] fileNames, out int filterIndex)
        {
            fileNames = null;
            filterIndex = 0;
            return ShowOpenFilesDialog(owner, directoryName, filter, style, ref fileNames, ref filterIndex, null, null);
        }
    }
}
