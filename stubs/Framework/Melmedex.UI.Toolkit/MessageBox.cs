// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Toolkit
{
    /// <summary>Prints the message; the answer comes from DialogAnswers.</summary>
    public static partial class MessageBox
    {
        public static DialogResult Show(object owner, string text, string caption, MessageBoxType type, MessageBoxButtons buttons)
        {
            Console.WriteLine("message box [" + type + "] " + caption + ": " + text);
            if (buttons == MessageBoxButtons.OK) return DialogResult.OK;
            return (DialogResult)Enum.Parse(typeof(DialogResult), DialogAnswers.Next(caption), true);
        }
    }
}
