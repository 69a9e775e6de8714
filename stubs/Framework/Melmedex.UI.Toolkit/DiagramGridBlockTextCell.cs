// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A grid block cell that shows a text between two images.</summary>
    public partial class DiagramGridBlockTextCell : DiagramGridBlockCell
    {
        public DiagramGridBlockTextCell(string text) { Text = text; }

        public string Text { get; set; }
        public Image LeftImage { get; set; }
        public Image RightImage { get; set; }
        public bool ReadOnly { get; set; }
        public Melmedex.Utilities.Color BackColor { get; set; }
        public Melmedex.Utilities.Color ForeColor { get; set; }
    }
}
