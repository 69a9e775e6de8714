// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public static partial class FileDialog
    {
        public static DialogResult ShowOpenDialog(Window owner, string directoryName, string filter, int filterIndex, out string fileName)
        {
            int selectedFilterIndex;
            return ShowOpenDialog(owner, directoryName, filter, filterIndex, out fileName, out selectedFilterIndex);
        }
    }
}
