// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Messaging;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Dialogs
{
    public partial class MessageDialog
    {
        /// <summary>A message with its details, and the OK button.</summary>
        public MessageDialog(MessageType type, string caption, string text, string details)
            : this(type, caption, text + (string.IsNullOrEmpty(details) ? string.Empty : "\n" + details), MessageDialogButtons.OK)
        {
        }

        public DialogResult ShowDialog(object owner) { return ShowDialog(); }
    }
}
