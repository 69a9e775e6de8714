// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    /// <summary>Which view an event of the GUI is about (null: all of them).</summary>
    public partial class ViewEventArgs : System.EventArgs
    {
        public ViewEventArgs(Melmedex.UI.Views.View view) { View = view; }

        public Melmedex.UI.Views.View View { get; private set; }
    }
}
