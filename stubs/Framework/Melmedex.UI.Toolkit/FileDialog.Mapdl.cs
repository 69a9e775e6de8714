// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public static partial class FileDialog
    {
        /// <summary>The picker for several files: the answer holds the files, separated by ';'.</summary>
        public static DialogResult ShowOpenFilesDialog(object owner, string directoryName, string filter, int style, ref string[] fileNames, ref int filterIndex, string title, string defaultExtension)
        {
            string files = null;
            DialogResult result = ShowOpenDialog(owner, directoryName, filter, style, ref files);
            if (result == DialogResult.OK) fileNames = files.Split(';');
            return result;
        }
    }
}
