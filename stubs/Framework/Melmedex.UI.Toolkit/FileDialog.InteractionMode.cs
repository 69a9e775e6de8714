// Stand-in of the host framework (see README): plain working replacement, written from its callers (096).
using System;

namespace Melmedex.UI.Toolkit
{
    public static partial class FileDialog
    {
        public static DialogResult ShowOpenDialog(object owner, string directoryName, string filter, FileDialogInteractionMode mode, out string fileName)
        {
            fileName = null;
            return ShowOpenDialog(owner, directoryName, filter, (int)mode, ref fileName);
        }

        /// <summary>The open dialog with a title and a file name proposed; the filter chosen is the first.</summary>
        public static DialogResult ShowOpenDialog(object owner, string directoryName, string filter, FileDialogInteractionMode mode, out string fileName, out int filterIndex, string title, string proposedName)
        {
            filterIndex = 0;
            fileName = proposedName;
            return ShowOpenDialog(owner, directoryName, filter, (int)mode, ref fileName);
        }

        /// <summary>The save dialog; the answer from DialogAnswers is the file name, else the default name in the folder.</summary>
        public static DialogResult ShowSaveDialog(object owner, string directoryName, string filter, FileDialogInteractionMode mode, out string fileName, string title, string defaultName, bool addExtension)
        {
            fileName = null;
            string answer = DialogAnswers.Next("save file (" + filter + ")");
            if (string.Equals(answer, "Cancel", StringComparison.OrdinalIgnoreCase)) return DialogResult.Cancel;
            fileName = string.IsNullOrEmpty(answer) ? System.IO.Path.Combine(directoryName ?? "", defaultName ?? "") : answer;
            return DialogResult.OK;
        }
    }
}
