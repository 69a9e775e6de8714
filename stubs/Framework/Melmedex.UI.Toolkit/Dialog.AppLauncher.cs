// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class Dialog
    {
        public enum DialogStartLocation { CenterOwner, CenterScreen, Center, Manual,
        CenterMainWindow, OwnerCenter, CenterParent, CenterWindow, Right
    }

        /// <summary>Where the dialog opens; the stand-in draws nothing.</summary>
        public DialogStartLocation StartLocation { get; set; }
    }
}
