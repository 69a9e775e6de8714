using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// A web object for the ButtonsComponentRenderer class
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ButtonWebObject : WebObject
    {
        /// <summary>
        /// The button name
        /// </summary>
        [JsonProperty]
        public string Name { get; set; }

        /// <summary>
        /// The button caption
        /// </summary>
        [JsonProperty]
        public string Caption { get; set; }

        /// <summary>
        /// Default option specifying if the button should be styled differently than all the other buttons
        /// </summary>
        [JsonProperty]
        public bool Default { get; set; }

        /// <summary>
        /// The default setting determining whether the button is enabled / clickable
        /// </summary>
        [JsonProperty]
        public bool Enabled { get; set; }

        /// <summary>
        /// The button position type for this button, defining whether it should be justified in a specific location
        /// </summary>
        [JsonProperty]
        public ButtonPositionType PositionType { get; set; }

        /// <summary>
        /// The callback web object invoked upon this button being clicked
        /// </summary>
        [JsonProperty]
        public CallbackWebObject Clicked { get; set; }

        /// <summary>
        /// Determined whether the button should be visually clicked via JavaScript
        /// </summary>
        [JsonProperty]
        public bool TriggerClick { get; set; }
    }

    /// <summary>
    /// A web object for the ButtonsComponentRenderer class
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ButtonsWebObject : DataWebObject
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ButtonsWebObject(string serviceName)
            : base(serviceName)
        {
            // Created empty so AddButton and ClearButtons can use the list without a null check; a
            // deserialized null would still break them.
            Buttons = new List<ButtonWebObject>();
        }

        /// <summary>
        /// A list of button web objects
        /// </summary>
        [JsonProperty]
        public List<ButtonWebObject> Buttons { get; set; }

        /// <summary>
        /// A message displayed next to the buttons
        /// </summary>
        [JsonProperty]
        public string Message { get; set; }
    }
}
