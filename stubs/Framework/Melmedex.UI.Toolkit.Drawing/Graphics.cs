// Stand-in of the host framework (see README): the painter of an image, written from its callers (018's sparklines).
// It draws nothing: the image keeps its size only.
using System;

namespace Melmedex.UI.Toolkit.Drawing
{
    public partial class Graphics : IDisposable
    {
        public static Graphics FromImage(Image image) { return new Graphics(); }

        public bool Antialiasing { get; set; }

        public void FillRectangle(SolidBrush brush, int x, int y, int width, int height) { }

        public void DrawLine(Pen pen, float x0, float y0, float x1, float y1) { }

        public void Dispose() { }
    }

    public enum DashStyle { Solid, Dash, Dot }

    public class Pen
    {
        public Pen(Color color) { Color = color; }

        public Color Color { get; private set; }
        public DashStyle DashStyle { get; set; }
        public float Width { get; set; }
    }

    public class SolidBrush : IDisposable
    {
        public SolidBrush(Color color) { Color = color; }

        public Color Color { get; private set; }

        public void Dispose() { }
    }
}

namespace Melmedex.UI.Toolkit
{
    public partial class Image : IDisposable
    {
        /// <summary>A blank image of that size.</summary>
        public Image(Drawing.Size size) { Name = "image"; Size = size; }

        public Image(int width, int height) : this(new Drawing.Size(width, height)) { }

        public Drawing.Size Size { get; private set; }

        public void Dispose() { }
    }
}
