// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Toolkit
{
    /// <summary>A shown menu stays open until a user runs one of its items (or it is shown again).</summary>
    public partial class ContextMenu
    {
        /// <summary>The menus shown and not yet used, newest last.</summary>
        private static readonly List<ContextMenu> open = new List<ContextMenu>();

        public void Show() { Show(new Drawing.Point()); }

        private static void Opened(ContextMenu menu)
        {
            lock (open)
            {
                open.Remove(menu);
                open.Add(menu);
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
            item.PerformClicked();
            return true;
        }

        private MenuItem Find(string text)
        {
            return Items.FirstOrDefault(i => i.Visible && i.Text != null && i.Text.Replace("&", "").Trim() == text.Trim());
        }
    }
}
