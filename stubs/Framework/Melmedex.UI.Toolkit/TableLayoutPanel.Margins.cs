// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class TableLayoutPanel
    {
        public Padding Margins { get; set; }
    }
}
