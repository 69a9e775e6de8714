using System.Collections.Generic;

using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// API to define ContextMenus see TreeComponent.py
    /// </summary>
    public interface ITreeNodeContextMenu
    {
        /// <summary>
        /// Label is the text shown for this menu entry.
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// Submenus are read from SubMenus and added through AddSubMenu.
        /// </summary>
        IEnumerable<ITreeNodeContextMenu> SubMenus { get; }

        /// <summary>
        /// AddSubMenu adds a menu as a submenu of this one.
        /// </summary>
        void AddSubMenu(ITreeNodeContextMenu menu);
    }
}
