// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>An entry of a context menu; clicking it raises Clicked.</summary>
    public partial class MenuItem : Control
    {
        public MenuItem() { }

        public MenuItem(string text) : base(text) { }

        public Image Image { get; set; }

        public event System.EventHandler<MenuItemClickEventArgs> Clicked;

        public void PerformClicked() { if (Enabled) Clicked?.Invoke(this, new MenuItemClickEventArgs()); }
    }
}
