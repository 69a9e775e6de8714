// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>An item of a menu: its text.</summary>
    public partial class MenuItem : Control
    {
        public MenuItem(string text) : base(text) { }
    }
}
