// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit.Drawing
{
    /// <summary>Text measuring: the stand-in draws nothing, so text is measured from the font's size (an average
    /// character is half the size wide, a line 1.5 times the size high, in pixels at 96 dpi).</summary>
    public partial class Graphics
    {
        public static SizeF MeasureStringWithNonspecificGraphics(string text, Font font)
        {
            float pixels = font.Size * 96f / 72f;
            return new SizeF((text ?? "").Length * pixels * 0.5f, pixels * 1.5f);
        }
    }
}

namespace Melmedex.UI.Toolkit.Drawing
{
    public struct SizeF
    {
        public SizeF(float width, float height) { Width = width; Height = height; }

        public float Width { get; set; }
        public float Height { get; set; }
    }

    /// <summary>An icon of the system (warning, question, ...), known by its name.</summary>
    public partial class SystemIcon
    {
        public SystemIcon(string name) { Name = name; }

        public string Name { get; private set; }
    }

    public static partial class SystemIcons
    {
        public static readonly SystemIcon Warning = new SystemIcon("Warning");
        public static readonly SystemIcon Question = new SystemIcon("Question");
        public static readonly SystemIcon Error = new SystemIcon("Error");
        public static readonly SystemIcon Information = new SystemIcon("Information");
    }
}
