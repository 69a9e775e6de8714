// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's exports).
using System.IO;
using System.Linq;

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

        /// <summary>A save dialog whose chosen filter is given back: the first (counted from 0) whose patterns the file
        /// matches, as the user picks it (018's export maps it to the file's format); the one given where none does.</summary>
        public static DialogResult ShowSaveDialog(object owner, string directoryName, string filter, FileDialogOptions options, ref string fileName,
            string title, string defaultExtension, bool addExtension, ref int filterIndex)
        {
            string chosen;
            DialogResult result = ShowSaveDialog(directoryName, filter, filterIndex, out chosen);
            if (result == DialogResult.OK) fileName = chosen;
            string[] parts = result == DialogResult.OK && filter != null ? filter.Split('|') : new string[0];
            for (int i = 1; i < parts.Length; i += 2)
            {
                if (parts[i].Split(';').Any(p => Matches(Path.GetFileName(chosen), p.Trim())))
                {
                    filterIndex = i / 2;
                    break;
                }
            }
            return result;
        }
    }
}
