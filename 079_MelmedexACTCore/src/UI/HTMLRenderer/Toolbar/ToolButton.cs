/*
 * Turns the page's "Clicked" callback into the OnClick event. The callback object is tied to the
 * container, and its Called event is relayed to OnClick with no arguments.
 */
using System;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer.Toolbar
{
    /// <summary>
    /// A button of a toolbar; the page calls Clicked when it is pressed.
    /// </summary>
    public class ToolButton : Tool, IToolButton
    {
        public ToolButton(string label, int toolId, IContainer container)
            : base("button", toolId)
        {
            Label = label;
            Clicked = new CallbackWebObject("Clicked", container);
            Clicked.Called += (sender, e) =>
            {
                // Copied to a local so that a handler removed between the null check and the call
                // cannot cause a call on null.
                EventHandler handler = OnClick;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            };
        }

        [JsonProperty("Label")]
        public string Label { get; set; }

        [JsonProperty("Icon")]
        public string Icon { get; set; }

        [JsonProperty("Clicked")]
        public CallbackWebObject Clicked { get; private set; }

        public event EventHandler OnClick;
    }
}
