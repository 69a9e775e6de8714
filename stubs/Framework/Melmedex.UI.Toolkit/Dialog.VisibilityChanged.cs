// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    public partial class Dialog
    {
        /// <summary>Raised when the dialog is shown.</summary>
        public event System.EventHandler<EventArgs> VisibilityChanged;

        /// <summary>Shows the dialog modeless over its owner; the start, which draws none, prints its title (018's
        /// reports and file information).</summary>
        public void Show(object owner)
        {
            System.Console.WriteLine("dialog: " + Text);
            Show();
        }
    }
}
