// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit.Drawing
{
    /// <summary>A size with fractional width and height.</summary>
    public struct SizeF
    {
        public SizeF(float width, float height) { Width = width; Height = height; }

        public float Width { get; private set; }
        public float Height { get; private set; }
    }

    /// <summary>Measures text as the host's windows would draw it.</summary>
    public static class Graphics
    {
        /// <summary>The size of a line of text in the font: the stand-in takes each character as wide as 0.6 of the font's size, and a line 1.2 of it high.</summary>
        public static SizeF MeasureStringWithNonspecificGraphics(string text, Font font)
        {
            float size = font == null ? 9f : font.Size;
            return new SizeF((text ?? string.Empty).Length * size * 0.6f, size * 1.2f);
        }
    }

    /// <summary>The font families installed on the machine.</summary>
    public static class InstalledFontCollection
    {
        public static string[] Families
        {
            get
            {
                System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
                using (System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection())
                {
                    foreach (System.Drawing.FontFamily family in fonts.Families) names.Add(family.Name);
                }
                return names.ToArray();
            }
        }
    }
}
