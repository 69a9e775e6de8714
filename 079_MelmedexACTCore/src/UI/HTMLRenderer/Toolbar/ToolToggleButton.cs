/*
 * A toggle tool. The page's "Toggled" callback carries the new state as its first argument, which
 * is stored in IsChecked and then passed on through OnToggle.
 */
using System;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer.Toolbar
{
    /// <summary>
    /// A button of a toolbar that stays pressed; the page calls Toggled with the new state.
    /// </summary>
    public class ToolToggleButton : Tool, IToolToggleButton
    {
        public ToolToggleButton(string label, int toolId, IContainer container)
            : base("toggleButton", toolId)
        {
            Label = label;
            Toggled = new CallbackWebObject("Toggled", container);
            Toggled.Called += (sender, e) =>
            {
                // Set before the event, so handlers and the next serialization see the page's
                // state; Convert.ToBoolean accepts a boolean or a string such as "true".
                IsChecked = Convert.ToBoolean(e.WebObject.Args[0]);
                EventHandler<ToggleButtonClickedEventArgs> handler = OnToggle;
                if (handler != null)
                    handler(this, new ToggleButtonClickedEventArgs { Checked = IsChecked });
            };
        }

        [JsonProperty("Label")]
        public string Label { get; set; }

        /// <summary>
        /// Labels sent to the page for the two states, alongside the plain Label.
        /// </summary>
        [JsonProperty("ToggledOnLabel")]
        public string ToggledOnLabel { get; set; }

        [JsonProperty("ToggledOffLabel")]
        public string ToggledOffLabel { get; set; }

        [JsonProperty("Icon")]
        public string Icon { get; set; }

        [JsonProperty("IsChecked")]
        public bool IsChecked { get; set; }

        [JsonProperty("Toggled")]
        public CallbackWebObject Toggled { get; private set; }

        public event EventHandler<ToggleButtonClickedEventArgs> OnToggle;
    }
}
