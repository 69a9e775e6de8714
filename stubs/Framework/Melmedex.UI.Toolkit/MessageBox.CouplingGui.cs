// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public static partial class MessageBox
    {
        /// <summary>A message with an OK button.</summary>
        public static DialogResult Show(object owner, string text, string caption, MessageBoxType type)
        {
            return Show(owner, text, caption, type, MessageBoxButtons.OK);
        }
    }
}
