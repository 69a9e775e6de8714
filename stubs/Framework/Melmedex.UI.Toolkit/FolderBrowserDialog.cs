// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Toolkit
{
    /// <summary>The folder picker: the folder comes from DialogAnswers ("Cancel" cancels), as the file picker's.</summary>
    public static partial class FolderBrowserDialog
    {
        public static DialogResult ShowFolderBrowserDialog(object owner, string directoryName, out string folderPath)
        {
            folderPath = null;
            string answer = DialogAnswers.Next("open folder");
            if (string.Equals(answer, "Cancel", StringComparison.OrdinalIgnoreCase)) return DialogResult.Cancel;
            folderPath = answer;
            return DialogResult.OK;
        }
    }
}
