// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.UI.Toolkit
{
    public partial class Control : System.IDisposable
    {
        public bool Visible { get; set; } = true;
        public Point Location { get; set; }
        public Font Font { get; set; } = new Font("Segoe UI", 9);
        public Melmedex.Utilities.Color ForeColor { get; set; }
        public Melmedex.Utilities.Color BackColor { get; set; }
        public bool IsDisposed { get; private set; }

        public event SizeChangedEventDelegate SizeChanged;

        public Size Size
        {
            get { return new Size(Width, Height); }
            set
            {
                Width = value.Width;
                Height = value.Height;
                OnSizeChanged(value);
            }
        }

        protected void OnSizeChanged(Size size)
        {
            SizeChanged?.Invoke(this, new SizeChangedEventArgs(size));
        }

        /// <summary>A point of the control in screen pixels.</summary>
        public Point PointToGlobal(Point point)
        {
            return new Point(Location.X + point.X, Location.Y + point.Y);
        }

        public virtual void Dispose() { IsDisposed = true; }
    }
}
