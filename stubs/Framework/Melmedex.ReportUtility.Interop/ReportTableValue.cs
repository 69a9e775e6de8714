// Stand-in of the host framework (see README): the host report library, as an in-memory tree of report items.
namespace Melmedex.ReportUtility.Interop
{
    /// <summary>A cell of a report table: its text and an icon with its alternate text.</summary>
    public partial class ReportTableValue
    {
        private string content, iconSourceLocation, iconAlternateText;

        public ReportTableValue(string content, string iconSourceLocation, string iconAlternateText)
        {
            this.content = content;
            this.iconSourceLocation = iconSourceLocation;
            this.iconAlternateText = iconAlternateText;
        }

        public string GetContent() { return content; }
        public void SetContent(string value) { content = value; }
        public string GetIconSourceLocation() { return iconSourceLocation; }
        public void SetIconSourceLocation(string value) { iconSourceLocation = value; }
        public string GetIconAlternateText() { return iconAlternateText; }
        public void SetIconAlternateText(string value) { iconAlternateText = value; }
    }
}
