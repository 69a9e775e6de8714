using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer.Toolbar
{
    /// <summary>
    /// A drop-down list of check boxes of a toolbar; the page calls CheckChanged with the index
    /// and the new state of an entry.
    /// </summary>
    public class ToolCheckList : ToolList, IToolCheckList
    {
        public ToolCheckList(List<string> items, int toolId, IContainer container)
            : base("checkList", items, toolId, container)
        {
            CheckChanged = new CallbackWebObject("CheckChanged", container);
            CheckChanged.Called += (sender, e) =>
            {
                EventHandler<ListItemCheckChangedEventArgs> handler = OnCheckChanged;
                if (handler != null)
                    handler(this, new ListItemCheckChangedEventArgs { Index = Convert.ToInt32(e.WebObject.Args[0]), Checked = Convert.ToBoolean(e.WebObject.Args[1]) });
            };
        }

        [JsonProperty("CheckChanged")]
        public CallbackWebObject CheckChanged { get; private set; }

        public event EventHandler<ListItemCheckChangedEventArgs> OnCheckChanged;
    }
}
