// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Toolkit
{
    /// <summary>The folder picker: the folder comes from DialogAnswers ("Cancel" cancels).</summary>
    public static partial class FolderBrowserDialog
    {
        public static DialogResult ShowFolderBrowserDialog(object owner, string startFolder, out string folder)
        {
            folder = null;
            string answer = DialogAnswers.Next("choose folder (" + startFolder + ")");
            if (string.Equals(answer, "Cancel", StringComparison.OrdinalIgnoreCase)) return DialogResult.Cancel;
            folder = answer;
            return DialogResult.OK;
        }
    }
}
