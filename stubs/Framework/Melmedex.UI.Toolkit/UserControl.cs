// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A control of its own that holds other controls.</summary>
    public partial class UserControl : Control
    {
        public void Resize(Drawing.Size size)
        {
            Size = size;
            OnSizeChanged(new SizeChangedEventArgs(size));
        }
    }
}
