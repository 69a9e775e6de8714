// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI.Toolkit.Drawing;

namespace Melmedex.UI.Toolkit
{
    public partial class SizeChangedEventArgs : EventArgs
    {
        public SizeChangedEventArgs(Size size) { Size = size; }
        public Size Size { get; private set; }
    }
}
