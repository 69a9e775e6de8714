// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>An item of a menu; PerformClick raises Clicked.</summary>
    public partial class MenuItem : Control
    {
        public MenuItem() { }

        public MenuItem(string text) : base(text) { }

        public event MenuItemClickEventDelegate Clicked;

        public void PerformClicked() { if (Enabled) Clicked?.Invoke(this, new MenuItemClickEventArgs()); }
    }

    public delegate void MenuItemClickEventDelegate(object sender, MenuItemClickEventArgs args);

    public partial class MenuItemClickEventArgs : EventArgs
    {
    }
}
