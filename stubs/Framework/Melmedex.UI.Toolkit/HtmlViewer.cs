// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A control that shows an HTML text; the stand-in keeps the text.</summary>
    public partial class HtmlViewer : Control
    {
        public string Html { get; set; }
    }
}
