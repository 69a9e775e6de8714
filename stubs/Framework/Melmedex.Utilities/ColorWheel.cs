// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    /// <summary>Hands out colours in turn from a palette, starting again after the last.</summary>
    public partial class ColorWheel
    {
        public static readonly Color[] BrightPastel =
        {
            new Color(65f, 140f, 240f, 255f), new Color(252f, 180f, 65f, 255f), new Color(224f, 64f, 10f, 255f), new Color(5f, 100f, 146f, 255f),
            new Color(191f, 191f, 191f, 255f), new Color(26f, 59f, 105f, 255f), new Color(255f, 227f, 130f, 255f), new Color(18f, 156f, 221f, 255f)
        };

        private readonly Color[] _colors;
        private int _next;

        public ColorWheel() : this(BrightPastel) { }

        public ColorWheel(Color[] colors) { _colors = colors; }

        public Color Next()
        {
            Color color = _colors[_next];
            _next = (_next + 1) % _colors.Length;
            return color;
        }
    }
}
