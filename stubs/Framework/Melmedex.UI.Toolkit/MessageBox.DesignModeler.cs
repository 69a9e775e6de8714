// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public static partial class MessageBox
    {
        /// <summary>A notice with an OK button.</summary>
        public static DialogResult Show(string text)
        {
            return Show(null, text, "", MessageBoxType.Information, MessageBoxButtons.OK);
        }

        /// <summary>A notice over a window, with an OK button (018).</summary>
        public static DialogResult Show(object owner, string text)
        {
            return Show(owner, text, "", MessageBoxType.Information, MessageBoxButtons.OK);
        }
    }
}
