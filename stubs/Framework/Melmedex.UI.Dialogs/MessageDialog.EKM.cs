// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Messaging;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Dialogs
{
    public enum MessageDialogButtonAlignment
    {
        Left,
        Center,
        Right
    }

    public partial class MessageDialog
    {
        private string yesLabel, noLabel;

        /// <summary>A message with an OK button.</summary>
        public MessageDialog(MessageType type, string text) : this(type, null, text, MessageDialogButtons.OK) { }

        public MessageDialog(MessageType type, string caption, string text) : this(type, caption, text, MessageDialogButtons.OK) { }

        /// <summary>A message with details (printed after it) and an OK button.</summary>
        public MessageDialog(MessageType type, string caption, string text, string details) : this(type, caption, text, details, MessageDialogButtons.OK) { }

        public MessageDialog(MessageType type, string caption, string text, string details, MessageDialogButtons buttons)
            : this(type, caption, string.IsNullOrEmpty(details) ? text : text + Environment.NewLine + details, buttons) { }

        /// <summary>A message whose default button (the one Enter presses) is given (018).</summary>
        public MessageDialog(MessageType type, string caption, string text, string details, MessageDialogButtons buttons, MessageBoxDefaultButton defaultButton)
            : this(type, caption, text, details, buttons) { DefaultButton = defaultButton; }

        public MessageBoxDefaultButton DefaultButton { get; private set; }

        public MessageDialog(MessageType type, string caption, string text, MessageDialogButtons buttons, MessageDialogButtonAlignment alignment)
            : this(type, caption, text, buttons) { }

        /// <summary>The Yes button shows this text; an answer may name the button by it.</summary>
        public void ChangeYesButtonLabel(string label) { yesLabel = label; }

        public void ChangeNoButtonLabel(string label) { noLabel = label; }

        public DialogResult ShowDialog(Window owner) { return ShowDialog(); }

        public DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner) { return ShowDialog(); }

        /// <summary>An answer is a result (Yes, No, OK, Cancel) or the text of a relabelled button.</summary>
        private DialogResult ParseAnswer(string answer)
        {
            if (yesLabel != null && string.Equals(answer.Trim(), yesLabel.Trim(), StringComparison.OrdinalIgnoreCase)) return DialogResult.Yes;
            if (noLabel != null && string.Equals(answer.Trim(), noLabel.Trim(), StringComparison.OrdinalIgnoreCase)) return DialogResult.No;
            return (DialogResult)Enum.Parse(typeof(DialogResult), answer, true);
        }
    }
}
