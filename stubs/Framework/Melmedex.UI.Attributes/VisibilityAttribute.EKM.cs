// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Attributes
{
    public partial class VisibilityAttribute
    {
        public VisibilityAttribute(VisibilityOptions options) { VisibilityOptions = options; }

        public VisibilityOptions VisibilityOptions { get; private set; }
    }
}
