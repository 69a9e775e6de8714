// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit;

namespace Melmedex.UI.Views
{
    public partial class ToolboxEntry
    {
        public ToolboxEntry(string text, string group, Image image, object tag) : this(text, group, tag)
        {
            Image = image;
        }
    }

    /// <summary>A toolbox entry the toolbox remembers (its expanded groups, its place) under a persistent id.</summary>
    public partial class PersistableToolboxEntry : ToolboxEntry
    {
        public PersistableToolboxEntry(string text, string group, Image image, object tag, string persistId)
            : base(text, group, image, tag)
        {
            PersistId = persistId;
        }

        public string PersistId { get; private set; }
    }
}
