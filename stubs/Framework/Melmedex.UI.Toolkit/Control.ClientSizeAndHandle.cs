// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class Control
    {
        public Drawing.Size ClientSize { get; set; }

        public Drawing.Rectangle Bounds
        {
            get { return new Drawing.Rectangle(Location.X, Location.Y, Size.Width, Size.Height); }
        }

        /// <summary>The native window of the control: the stand-in has none.</summary>
        public System.IntPtr Handle { get { return System.IntPtr.Zero; } }
    }
}
