// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit.Drawing
{
    public partial class Font
    {
        public Font(string family, float size, FontStyle style) : this(family, size) { Style = style; }

        public string FamilyName { get { return Family; } }
    }
}
