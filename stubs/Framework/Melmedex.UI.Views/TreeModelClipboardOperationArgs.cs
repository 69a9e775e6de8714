// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    /// <summary>Asks a tree model whether its selection can be copied or pasted.</summary>
    public partial class TreeModelClipboardOperationArgs
    {
        public bool Allowed { get; set; }
    }
}
