/*
 * A list tool whose "Selected" callback from the page updates SelectedIndex and then raises
 * OnSelect. The protected constructor lets derived lists, such as the check list, pass their own
 * type string while sharing this wiring.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer.Toolbar
{
    /// <summary>
    /// A drop-down list of a toolbar; the page calls Selected with the index chosen.
    /// </summary>
    public class ToolList : Tool, IToolList
    {
        public ToolList(List<string> items, int toolId, IContainer container)
            : this("list", items, toolId, container)
        {
        }

        protected ToolList(string type, List<string> items, int toolId, IContainer container)
            : base(type, toolId)
        {
            // A null list becomes empty, so AddItem and serialization always have a list to work
            // on.
            Items = items ?? new List<string>();
            // -1 means nothing is chosen yet.
            SelectedIndex = -1;
            Selected = new CallbackWebObject("Selected", container);
            Selected.Called += (sender, e) =>
            {
                // The index is stored before handlers run, so they read the new value;
                // Convert.ToInt32 accepts whatever numeric type the argument was deserialized as.
                SelectedIndex = Convert.ToInt32(e.WebObject.Args[0]);
                EventHandler<ListItemSelectedEventArgs> handler = OnSelect;
                if (handler != null)
                    handler(this, new ListItemSelectedEventArgs { Index = SelectedIndex });
            };
        }

        [JsonProperty("Width")]
        public int Width { get; set; }

        [JsonProperty("PlaceHolder")]
        public string PlaceHolder { get; set; }

        [JsonProperty("Items")]
        public List<string> Items { get; set; }

        [JsonProperty("SelectedIndex")]
        public int SelectedIndex { get; set; }

        [JsonProperty("OpenUpward")]
        public bool OpenUpward { get; set; }

        [JsonProperty("Selected")]
        public CallbackWebObject Selected { get; private set; }

        public void AddItem(string label)
        {
            Items.Add(label);
        }

        public event EventHandler<ListItemSelectedEventArgs> OnSelect;
    }
}
