// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public partial class RegisterViewAttribute
    {
        public RegisterViewAttribute(string name, ViewCategory category, bool visibleByDefault, bool closable) : this(name, category)
        {
            VisibleByDefault = visibleByDefault;
            Closable = closable;
        }

        public bool VisibleByDefault { get; private set; }
        public bool Closable { get; private set; }
        public bool RestoreVisibilityFromPriorSession { get; set; } = true;
    }
}
