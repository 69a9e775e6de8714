// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Toolkit
{
    public partial class MenuItemClickEventArgs : EventArgs
    {
    }

    /// <summary>An entry of a menu.</summary>
    public partial class MenuItem
    {
        public MenuItem() { }

        public MenuItem(string text) { Text = text; }

        public string Text { get; set; }
        public Image Image { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }

        public event MenuItemClickEventDelegate Clicked;

        public void PerformClick() { if (Enabled) Clicked?.Invoke(this, new MenuItemClickEventArgs()); }
    }

    /// <summary>A pop-up menu. Showing it keeps it open until a user runs one of its items (or it is shown again).</summary>
    public partial class ContextMenu
    {
        /// <summary>The menus shown and not yet used, newest last.</summary>
        private static readonly List<ContextMenu> open = new List<ContextMenu>();

        public List<MenuItem> Items { get; } = new List<MenuItem>();

        public void Show(Drawing.Point location) { Show(); }

        public void Show()
        {
            lock (open)
            {
                open.Remove(this);
                open.Add(this);
            }
        }

        /// <summary>Runs the item of that text of the newest open menu that has one.</summary>
        public static bool RunOpenItem(string text)
        {
            ContextMenu menu;
            MenuItem item;
            lock (open)
            {
                menu = open.LastOrDefault(m => m.Find(text) != null);
                if (menu == null) return false;
                open.Remove(menu);
                item = menu.Find(text);
            }
            item.PerformClick();
            return true;
        }

        private MenuItem Find(string text)
        {
            return Items.FirstOrDefault(i => i.Visible && i.Text != null && i.Text.Replace("&", "").Trim() == text.Trim());
        }
    }
}
