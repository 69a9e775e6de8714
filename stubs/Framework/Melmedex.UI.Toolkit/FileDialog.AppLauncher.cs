// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Toolkit
{
    public static partial class FileDialog
    {
        /// <summary>
        /// Shows no picker, unlike the toolkit's dialog, where the user chooses the file. The next
        /// DialogAnswers entry is the file, and "Cancel" cancels. directoryName is ignored, and the
        /// filter index comes back unchanged.
        /// </summary>
        public static DialogResult ShowOpenDialog(string directoryName, string filter, int filterIndex, out string fileName, out int chosenFilterIndex)
        {
            fileName = null;
            chosenFilterIndex = filterIndex;
            string answer = DialogAnswers.Next("open file (" + filter + ")");
            if (string.Equals(answer, "Cancel", StringComparison.OrdinalIgnoreCase)) return DialogResult.Cancel;
            fileName = answer;
            return DialogResult.OK;
        }

        public static DialogResult ShowSaveDialog(string directoryName, string filter, int filterIndex, out string fileName)
        {
            fileName = null;
            string answer = DialogAnswers.Next("save file (" + filter + ")");
            if (string.Equals(answer, "Cancel", StringComparison.OrdinalIgnoreCase)) return DialogResult.Cancel;
            fileName = answer;
            return DialogResult.OK;
        }

        public static DialogResult ShowOpenDialog(string directoryName, string filter, int filterIndex, ref string fileName, ref int chosenFilterIndex, string title)
        {
            string chosen;
            DialogResult result = ShowOpenDialog(directoryName, filter, filterIndex, out chosen, out chosenFilterIndex);
            if (result == DialogResult.OK) fileName = chosen;
            return result;
        }

        public static DialogResult ShowSaveDialog(string directoryName, string filter, int filterIndex, ref string fileName, string title)
        {
            string chosen;
            DialogResult result = ShowSaveDialog(directoryName, filter, filterIndex, out chosen);
            if (result == DialogResult.OK) fileName = chosen;
            return result;
        }
    }
}
