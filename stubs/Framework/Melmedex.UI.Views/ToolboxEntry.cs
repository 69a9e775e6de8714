// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    /// <summary>An entry of the toolbox.</summary>
    public partial class ToolboxEntry : IToolboxEntry
    {
        public ToolboxEntry(string text, string group, object tag)
        {
            Text = text;
            Group = group;
            Tag = tag;
        }

        public string Text { get; set; }
        public string Group { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public bool ShowInToolBoxByDefault { get; set; }
        public Melmedex.UI.Toolkit.Image Image { get; set; }
    }
}
