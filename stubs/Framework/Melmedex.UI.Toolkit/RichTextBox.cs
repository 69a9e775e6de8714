// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A text box of the host's GUI.</summary>
    public partial class RichTextBox : Control
    {
        public bool IsReadOnly { get; set; }
        public bool WordWrapEnabled { get; set; }
        public RichTextBoxScrollBars ScrollBarPolicy { get; set; }
    }
}
