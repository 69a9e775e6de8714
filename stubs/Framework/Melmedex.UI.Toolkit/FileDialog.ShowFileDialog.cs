// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Toolkit
{
    public static partial class FileDialog
    {
        /// <summary>What the dialog picks.</summary>
        public enum Type
        {
            File,
            Folder
        }

        public static DialogResult ShowOpenDialog(object owner, string directoryName, string filter, Type type, out string fileName)
        {
            fileName = null;
            return ShowOpenDialog(owner, directoryName, filter, 0, ref fileName);
        }

        public static DialogResult ShowOpenDialog(object owner, string directoryName, string filter, FileDialogFlags flags, out string fileName)
        {
            fileName = null;
            return ShowOpenDialog(owner, directoryName, filter, 0, ref fileName);
        }

        /// <summary>The open (or save) file dialog; the answer is the next one DialogAnswers gives.</summary>
        public static DialogResult ShowFileDialog(object owner, bool save, string directoryName, string filter, int style, ref string fileName, ref int filterIndex, string title, string defaultExtension, bool multiSelect)
        {
            return ShowOpenDialog(owner, directoryName, filter, style, ref fileName);
        }
    }

    [Flags]
    public enum FileDialogFlags
    {
        None = 0
    }
}
