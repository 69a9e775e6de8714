// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Toolkit
{
    public static partial class FileDialog
    {
        public static DialogResult ShowOpenDialog(object owner, string directoryName, out string fileName)
        {
            fileName = null;
            return ShowOpenDialog(owner, directoryName, null, 0, ref fileName);
        }

        public static DialogResult ShowOpenDialog(object owner, out string fileName, string title)
        {
            fileName = null;
            return ShowOpenDialog(owner, null, title, 0, ref fileName);
        }

        /// <summary>The save picker: the file comes from DialogAnswers ("Cancel" cancels).</summary>
        public static DialogResult ShowSaveDialog(object owner, string filter, int style, out string fileName, string title)
        {
            fileName = null;
            string answer = DialogAnswers.Next("save file (" + filter + ")");
            if (string.Equals(answer, "Cancel", StringComparison.OrdinalIgnoreCase)) return DialogResult.Cancel;
            fileName = answer;
            return DialogResult.OK;
        }
    }
}
