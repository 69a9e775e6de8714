// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Toolkit
{
    /// <summary>The file picker: the file comes from DialogAnswers ("Cancel" cancels).</summary>
    public static partial class FileDialog
    {
        public static DialogResult ShowOpenDialog(object owner, string directoryName, string filter, int style, ref string fileName)
        {
            string answer = DialogAnswers.Next("open file (" + filter + ")");
            if (string.Equals(answer, "Cancel", StringComparison.OrdinalIgnoreCase)) return DialogResult.Cancel;
            fileName = answer;
            return DialogResult.OK;
        }
    }
}
