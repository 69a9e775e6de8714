// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Messaging;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Dialogs
{
    public partial class MessageDialog
    {
        public DialogResult ShowDialog(object owner) { return ShowDialog(); }
    }
}
