// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public static partial class FileDialog
    {
        /// <summary>The file picker with a title, over a window.</summary>
        public static DialogResult ShowOpenDialog(ref string fileName, string title, Window owner)
        {
            return ShowOpenDialog(owner, null, title, 0, ref fileName);
        }
    }
}
