// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A window is about to close; a handler may keep it open.</summary>
    public partial class WindowCloseEventArgs : EventArgs
    {
        public bool InterruptClose { get; set; }
    }
}
