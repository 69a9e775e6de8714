// Stand-in of the host framework (see README): plain working replacement, written from its callers (031).
namespace Melmedex.UI.Toolkit
{
    public static partial class FileDialog
    {
        public static DialogResult ShowSaveDialog(object owner, string directoryName, string filter, int filterIndex, out string fileName)
        {
            return ShowSaveDialog(directoryName, filter, filterIndex, out fileName);
        }
    }
}
