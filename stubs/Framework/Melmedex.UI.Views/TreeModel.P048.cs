// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public abstract partial class TreeModel
    {
        /// <summary>Says whether the selected nodes may be copied; by default they may not.</summary>
        public virtual void GetCopyOption(TreeModelClipboardOperationArgs args) { }

        /// <summary>Says whether the clipboard may be pasted on the selected node; by default it may not.</summary>
        public virtual void GetPasteOption(TreeModelClipboardOperationArgs args) { }
    }

    /// <summary>The arguments of a copy or paste in a tree: the model says whether it is allowed.</summary>
    public partial class TreeModelClipboardOperationArgs : System.EventArgs
    {
        /// <summary>What the model allows: nothing by default.</summary>
        public ClipboardOption AllowedOperation { get; set; }
    }

    /// <summary>What a copy or paste in a tree may do.</summary>
    public enum ClipboardOption
    {
        None,
        Copy,
        Paste
    }
}
