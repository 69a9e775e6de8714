// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>The colour and font of the selected text; the stand-in keeps the text only.</summary>
    public partial class RichTextBox
    {
        public Melmedex.Utilities.Color SelectionColor { get; set; }
        public Drawing.Font SelectionFont { get; set; }
    }
}
