using System.Collections.Generic;
using System;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// An item in a dropdown menu.
    /// </summary>
    public interface IMenuItem {
        /// <summary>
        /// Adds a menu item to the menu item (giving this a submenu feature).
        /// </summary>
        /// <param name="caption">The caption displayed in the menu item.</param>
        /// <param name="tooltip">The tooltip displayed when hovering the mouse on the menu item</param>
        /// <returns>A new instance of a menu item</returns>
        IMenuItem AddMenuItem(string caption, string tooltip = "");

        /// <summary>
        /// Clears all the sub items of this object.
        /// </summary>
        void Clear();

        /// <summary>
        /// Adds a separator to the menu item.
        /// </summary>
        void AddSeparator();

        /// <summary>
        /// Gets or sets the caption displayed in this menu item.
        /// </summary>
        /// <value>The caption.</value>
        string Caption
        {
            // The text shown in the menu.
            get;
            set;
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        IList<IMenuItem> Items
        {
            // Sub items added through AddMenuItem show up here; Clear empties this list.
            get;
        }

        /// <summary>
        /// Gets or sets the tooltip displayed when hovering over this menu item.
        /// </summary>
        /// <value>The tooltip.</value>
        string Tooltip
        {
            get;
            set;
        }

        /// <summary>
        /// Width of the submenu opened by this item.
        /// </summary>
        int SubMenuWidth
        {
            get;
            set;
        }

        /// <summary>
        /// A disabled item stays visible but cannot be clicked.
        /// </summary>
        bool Disabled
        {
            get;
            set;
        }

        /// <summary>
        /// Occurs when this item is clicked in a dropdown menu.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        event EventHandler OnClick;
        
        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>
        /// The tag.
        /// </value>
        object Tag
        {
            // Stored for the caller only.
            get;
            set;
        }
    }
}
