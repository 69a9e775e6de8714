// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's exports).
namespace Melmedex.UI.Toolkit
{
    public static partial class FileDialog
    {
        /// <summary>A save dialog of no filter; fileName is empty where it was cancelled.</summary>
        public static DialogResult ShowSaveDialog(object owner, out string fileName, bool overwritePrompt)
        {
            DialogResult result = ShowSaveDialog(null, "All Files(*)|*", 1, out fileName);
            if (fileName == null) fileName = string.Empty;
            return result;
        }

        /// <summary>A save dialog whose chosen filter is given back (the stand-in keeps the one given).</summary>
        public static DialogResult ShowSaveDialog(object owner, string directoryName, string filter, FileDialogOptions options, ref string fileName,
            string title, string defaultExtension, bool addExtension, ref int filterIndex)
        {
            string chosen;
            DialogResult result = ShowSaveDialog(directoryName, filter, filterIndex, out chosen);
            if (result == DialogResult.OK) fileName = chosen;
            return result;
        }
    }
}
