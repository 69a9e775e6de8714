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
    }
}
