// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A text box of several lines whose selection may be coloured; the stand-in keeps the text only.</summary>
    public partial class RichTextBox : Control
    {
        public int TextLength { get { return (Text ?? string.Empty).Length; } }
        public int SelectionStart { get; set; }
        public int SelectionLength { get; set; }
        public Melmedex.Utilities.Color SelectionColor { get; set; }
        public Drawing.Font SelectionFont { get; set; }
        public int VerticalScrollBarValue { get; set; }
        public int VerticalScrollBarMaximumValue { get { return 0; } }

        public void AppendText(string text) { Text = (Text ?? string.Empty) + text; }
    }
}
