// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public static partial class MessageBox
    {
        /// <summary>A message box with its default button (the answer still comes from DialogAnswers).</summary>
        public static DialogResult Show(object owner, string text, string caption, MessageBoxType type, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            return Show(owner, text, caption, type, buttons);
        }
    }
}
