// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit.Drawing
{
    [System.Flags]
    public enum FontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        BOLD = Bold
    }

    public partial class Font
    {
        /// <summary>The same family and size in another style.</summary>
        public Font(Font font, FontStyle style) : this(font.Family, font.Size) { Style = style; }

        public FontStyle Style { get; private set; }
    }
}
