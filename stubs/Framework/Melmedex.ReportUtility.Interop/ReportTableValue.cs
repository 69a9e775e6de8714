// Stand-in of the report utility interop (see README): an in-memory report of sections, texts, images, links and tables, written out as XML.
using System.Xml.Linq;

namespace Melmedex.ReportUtility.Interop
{
    /// <summary>A cell of a report table: its text, an icon and a link.</summary>
    public partial class ReportTableValue
    {
        private string _content;
        private string _iconSource;
        private string _hyperLink;
        private string _backgroundColor;

        public ReportTableValue(string content, string iconSource, string hyperLink)
        {
            _content = content ?? string.Empty;
            _iconSource = iconSource;
            _hyperLink = hyperLink;
        }

        public string GetContent() { return _content; }

        public void SetContent(string content) { _content = content ?? string.Empty; }

        public void SetIconSourceLocation(string iconSource) { _iconSource = iconSource; }

        public void SetHyperLink(string hyperLink) { _hyperLink = hyperLink; }

        public void SetBackgroundColor(string color) { _backgroundColor = color; }

        public XElement ToXml()
        {
            XElement element = new XElement("cell", _content);
            if (!string.IsNullOrEmpty(_iconSource)) element.Add(new XAttribute("icon", _iconSource));
            if (!string.IsNullOrEmpty(_hyperLink)) element.Add(new XAttribute("href", _hyperLink));
            if (!string.IsNullOrEmpty(_backgroundColor)) element.Add(new XAttribute("background", _backgroundColor));
            return element;
        }
    }
}
