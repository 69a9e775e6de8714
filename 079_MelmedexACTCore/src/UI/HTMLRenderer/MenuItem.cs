using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserInterface;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Json menu Object.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class MenuItem : IMenuItem
    {
        /// <summary>
        /// Kept so that sub-items and separators register their callbacks with the same container.
        /// </summary>
        private readonly IContainer _container;
        private string _caption;
        private bool _disabled;

        private readonly IList<IMenuItem> _items;
        private int _subMenuWidth;

        public MenuItem(string caption, IContainer container)
        {
            _items = new List<IMenuItem>();
            _caption = caption;
            _container = container;

            // Each item owns its own ItemClicked callback, which raises OnClick when the page
            // calls it.
            ItemClicked = new CallbackWebObject("ItemClicked", container);
            ItemClicked.Called += ItemClickedOnCalled;
        }

        /// <summary>
        /// Add menu item
        /// </summary>
        /// <param name="caption">caption of the menu item</param>
        /// <param name="tooltip">menu item's tooltip</param>
        /// <returns>created menu item</returns>
        public IMenuItem AddMenuItem(string caption, string tooltip = "")
        {
            MenuItem m = new MenuItem(caption, _container) { Tooltip = tooltip };
            _items.Add(m);
            return m;
        }

        public void Clear()
        {
            _items.Clear();
        }

        /// <summary>
        /// Add menu separator
        /// </summary>
        public void AddSeparator()
        {
            // A separator is an ordinary item whose caption is the marker "__menuSeparator__"; it
            // still carries a click callback.
            MenuItem m = new MenuItem("", _container) { _caption = "__menuSeparator__" };
            _items.Add(m);
        }

        /// <summary>
        /// The caption of the menu entry.
        /// </summary>
        [JsonProperty("label")]
        public string Caption { get { return _caption; } set { _caption = value; } }

        /// <summary>
        /// Collection of sub menu items
        /// </summary>
        [JsonProperty("items")]
        public IList<IMenuItem> Items { get { return _items; } }

        /// <summary>
        /// The tooltip that should be displayed. Defaults to empty HTML title.
        /// </summary>
        [JsonProperty("tooltip")]
        public string Tooltip { get; set; }

        /// <summary>
        /// If menu should be disabled.
        /// </summary>
        [JsonProperty("disabled")]
        public bool Disabled { get { return _disabled; } set { _disabled = value; } }

        /// <summary>
        /// Specifies the width for sub menus
        /// </summary>
        [JsonProperty("subMenuWidth")]
        public int SubMenuWidth { get { return _subMenuWidth; } set { _subMenuWidth = value; } }

        /// <summary>
        /// Triggers an event when the item has been clicked.
        /// </summary>
        [JsonProperty]
        public CallbackWebObject ItemClicked { get; private set; }

        /// <summary>
        /// Triggers when the item has been clicked
        /// </summary>
        public event EventHandler OnClick;

        private void ItemClickedOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            // OnClick is read twice here, so a handler detached between the check and the call
            // could leave it null.
            if (OnClick != null)
                OnClick(this, new EventArgs());
        }

        /// <summary>
        /// Not serialized; holds caller data attached to the item.
        /// </summary>
        public Object Tag { get; set; }
    }
}
