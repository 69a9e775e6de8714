// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class WindowCloseEventArgs : EventArgs
    {
        /// <summary>Set by a handler to keep the window open.</summary>
        public bool InterruptClose { get; set; }
    }
}
