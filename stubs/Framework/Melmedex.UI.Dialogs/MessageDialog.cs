// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Messaging;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Dialogs
{
    public enum MessageDialogButtons
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel,
        Cancel = OKCancel
    }

    /// <summary>A message with buttons: printed, and answered from DialogAnswers (an OK-only message needs no answer).</summary>
    public partial class MessageDialog
    {
        private readonly MessageType type;
        private readonly string caption, text;
        private readonly MessageDialogButtons buttons;

        public MessageDialog(MessageType type, string caption, string text, MessageDialogButtons buttons)
        {
            this.type = type;
            this.caption = caption;
            this.text = text;
            this.buttons = buttons;
        }

        public DialogResult ShowDialog()
        {
            System.Console.WriteLine("message [" + type + "] " + caption + ": " + text);
            if (buttons == MessageDialogButtons.OK) return DialogResult.OK;
            return ParseAnswer(DialogAnswers.Next(caption));
        }
    }
}
