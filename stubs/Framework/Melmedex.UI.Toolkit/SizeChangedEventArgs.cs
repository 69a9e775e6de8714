// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class SizeChangedEventArgs : EventArgs
    {
        public SizeChangedEventArgs(Drawing.Size size) { Size = size; }

        public Drawing.Size Size { get; private set; }
    }

    public delegate void SizeChangedEventDelegate(object sender, SizeChangedEventArgs args);
}
