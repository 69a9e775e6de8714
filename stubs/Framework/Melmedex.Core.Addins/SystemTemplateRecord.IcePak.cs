// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Addins
{
    public partial class SystemTemplateRecord
    {
        public string ToolTipText { get; private set; }

        public SystemTemplateRecord SetToolTipText(string value) { ToolTipText = value; return this; }
    }
}
