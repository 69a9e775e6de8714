// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Dialogs
{
    public partial class MessageDialog
    {
        /// <summary>The dialog over a window (nothing is drawn): answered as ShowDialog().</summary>
        public Melmedex.UI.Toolkit.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner) { return ShowDialog(); }
    }
}
