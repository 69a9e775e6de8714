// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Dialogs
{
    public partial class MessageDialog
    {
        public Melmedex.UI.Toolkit.DialogResult ShowDialog(Melmedex.UI.HostWindow owner) { return ShowDialog(); }
    }
}
