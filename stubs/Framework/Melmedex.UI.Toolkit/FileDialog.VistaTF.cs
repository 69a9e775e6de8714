// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public static partial class FileDialog
    {
        public static DialogResult ShowOpenDialog(object owner, string directoryName, string filter, FileDialogOptions options, out string fileName)
        {
            fileName = null;
            return ShowOpenDialog(owner, directoryName, filter, (int)options, ref fileName);
        }
    }
}
