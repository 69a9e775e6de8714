using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Web object containing all data needed for the button with menu component
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ButtonWithMenuWebObject : DataWebObject
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name of the component</param>
        public ButtonWithMenuWebObject(string name) : base(name)
        {
        }

        /// <summary>
        /// The identification name of the button
        /// </summary>
        [JsonProperty]
        public string Name { get; set; }

        /// <summary>
        /// The URL of the icon file
        /// </summary>
        [JsonProperty]
        public string Icon { get; set; }

        /// <summary>
        /// The background color of the button
        /// </summary>
        [JsonProperty]
        public string BackgroundColor { get; set; }

        /// <summary>
        /// The background on hover color of the button
        /// </summary>
        [JsonProperty]
        public string HoverBackgroundColor { get; set; }

        /// <summary>
        /// The text color of the button
        /// </summary>
        [JsonProperty]
        public string TextColor { get; set; }

        /// <summary>
        /// The information displayed in the small info area of the button
        /// </summary>
        [JsonProperty]
        public string TopRightInformation { get; set; }

        /// <summary>
        /// The URL to the image representing the little menu arrow
        /// </summary>
        [JsonProperty]
        public string OpenMenuImage { get; set; }

        /// <summary>
        /// The list of the menu entries
        /// </summary>
        [JsonProperty]
        public List<string> MenuEntries { get; set; }

        /// <summary>
        /// Web callback for when the main button is clicked
        /// </summary>
        [JsonProperty]
        public CallbackWebObject MainClicked { get; set; }

        /// <summary>
        /// Web callback for when any of the menu entries is clicked
        /// </summary>
        [JsonProperty]
        public CallbackWebObject MenuEntryClicked { get; set; }

        /// <summary>
        /// The keywords to be displayed when the button is hovered
        /// </summary>
        [JsonProperty]
        public string KeyWords { get; set; }

        /// <summary>
        /// Determined whether the button should be visually clicked via JavaScript
        /// </summary>
        [JsonProperty]
        public bool TriggerClick { get; set; }
    }
}
