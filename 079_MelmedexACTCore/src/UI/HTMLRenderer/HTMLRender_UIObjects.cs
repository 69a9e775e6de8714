using Melmedex.ACT.Interfaces.UserInterface;
using System;
using System.Collections.Generic;
using ComponentWebObject = Melmedex.ACT.Core.UI.WebObject;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Event data carrying a snippet's caption and value; both are fixed at construction and never
    /// change afterwards.
    /// </summary>
    public class SnippetPropertiesEventArgs : EventArgs
    {
        #region Private members

        private readonly string _caption;
        private readonly string _value;

        #endregion Private members

        /// <summary>
        /// Neither argument is checked, so a null caption or value is stored and returned as null.
        /// </summary>
        public SnippetPropertiesEventArgs(string caption, string value)
        {
            _caption = caption;
            _value = value;
        }

        #region Properties

        public string Caption { get { return _caption; } }
        public string Value { get { return _value; } }

        #endregion Properties
    }

    /// <summary>
    /// Class which represent a properties component for the UI.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class PropertiesWebObject : DataWebObject
    {
        #region Properties.

        /// <summary>
        /// The properties associated to this component.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public PropertyWebObject RootProperty { get; set; }

        /// <summary>
        /// The current property id.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public int PropertyId = 0;

        /// <summary>
        /// Get or set the command to send.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public TypeCommand Command { get; set; }

        /// <summary>
        /// Get or set what decimal separator to use.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string DecimalSeparator { get; set; }

        /// <summary>
        /// Get or set if the items should be render in one line for each property.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public bool OneLine { get; set; }
        /// <summary>
        /// Get or set if the component should be focused
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public bool Autofocus { get; set; }
        /// <summary>
        /// Get or set if the controls are disabled
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public bool Disabled { get; set; }
        /// <summary>
        /// Get or set the color of every Label of the pannel.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string LabelColor { get; set; }
        /// <summary>
        /// Get or set the height of the Property Controls.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public int ControlsHeight { get; set; }
        #endregion Properties.

        /// <summary>
        /// Defaults sent to the panel when nothing else is set: refresh command, one line per
        /// property, no autofocus, 20 for control height.
        /// </summary>
        public PropertiesWebObject(string name)
            : base(name)
        {
            Command = TypeCommand.RefreshProperties;
            OneLine = true;
            PropertyId = 0;
            // Null is serialized as a JSON null, so the client receives no label color rather than
            // an empty string.
            LabelColor = null;
            Autofocus = false;
            ControlsHeight = 20;
        }

        /// <summary>
        /// The command the panel should carry out when this object is sent to it.
        /// </summary>
        public enum TypeCommand
        {
            RefreshProperties,
            TriggerAction
        }
    }

    /// <summary>
    /// Class which represent a Property control for the UI.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class PropertyWebObject : WebObject
    {
        #region Properties.

        #region Backing Variables.

        /// <summary>
        /// Get or set In which component the control have to be added.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string Component { get; set; }

        /// <summary>
        /// Get or set the unique id of this control in the panel.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public int Id { get; set; }

        /// <summary>
        /// Get or set the type of component to add for the Property.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string Control { get; set; }

        /// <summary>
        /// Get or set the Name of the control.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string Name { get; set; }

        /// <summary>
        /// Get or set the caption of the control.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string Caption { get; set; }

        /// <summary>
        /// Get or set the help of the control.
        /// It will be used as a tooltip.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string Help { get; set; }

        /// <summary>
        /// Get or set the display value of the control.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string DisplayValue { get; set; }

        /// <summary>
        /// Get or set the Unit that is used.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string Unit { get; set; }

        /// <summary>
        /// Get or set if the item is visible or not.
        /// If it's visible the client will have to show this element otherwise, it mus hide it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public bool IsVisible { get; set; }

        /// <summary>
        /// Get or set the type of message for the current state of the control.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public StateMessageTypes StateMessageType { get; set; }

        /// <summary>
        /// Get or set the message for the current state of the control.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string StateMessage { get; set; }

        /// <summary>
        /// Get or set all the options for a ListBox.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public List<string> Options { get; set; }

        /// <summary>
        /// Get or set a boolean indiquating that the control is the currently active one.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public bool IsActive { get; set; }

        /// <summary>
        /// Get or set the callback when the value have changed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public CallbackWebObject ValueChanged { get; set; }

        /// <summary>
        /// Get or set the callback when a button is clicked.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public CallbackWebObject ButtonClicked { get; set; }

        /// <summary>
        /// Get or set the callback when a Right Click in performed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public CallbackWebObject RightClicked { get; set; }

        /// <summary>
        /// Get or set the list of all attributes of the component (name, caption, help, ...)
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public Dictionary<string, string> Attributes { get; set; }

        /// <summary>
        /// Get or set the Javascript to add to the trigger to update the value.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string TriggerValueChange { get; set; }

        /// <summary>
        /// Get or set the Javascript to execute when a button is clicked on this component.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string TriggerButtonClick { get; set; }

        /// <summary>
        /// Get or set the decimal separator to use.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public string DecimalSeparator { get; set; }

        /// <summary>
        /// Get or set all the properties for a CompositeProperties.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public List<PropertyWebObject> Properties { get; set; }

        /// <summary>
        /// Get or set all the buttons
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public List<string> Buttons { get; set; }

        /// <summary>
        /// Get or set the enable state of the item
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public bool Enable { get; set; }

        /// <summary>
        /// Get or set the simulation property attached to this object
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ISimProperty RefSimProperty { get; set; }
        #endregion

        #endregion Properties.
    }

    /// <summary>
    /// Only members marked JsonProperty reach the panel; this object drives scroll arrows for
    /// another component.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    internal class ScrollButtonComponentWebObject : DataWebObject
    {
        /// <summary>
        /// Speeds start at -1 and colors start at fixed grey hex values; the target name starts
        /// empty rather than null.
        /// </summary>
        public ScrollButtonComponentWebObject(string name) : base(name)
        {
            TargetCompName = "";
            Forward = true;
            // A speed of -1 is serialized as is, so the client receives -1 until a caller sets a
            // real speed.
            VerticalSpeed = -1;
            HorizontalSpeed = -1;                        
            ArrowColor = "#777";
            ArrowHoverColor = "#444";
        }

        [Newtonsoft.Json.JsonProperty]
        public string TargetCompName { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public bool Forward { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public int VerticalSpeed { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public int HorizontalSpeed { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public string ArrowColor { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public string ArrowHoverColor { get; set; }

    }


    /// <summary>
    /// Class representing a specific component which will display a Search Box for a pre-defined List Component
    /// </summary>
    public class SearchBarWebObject : DataWebObject
    {
        /// <summary>
        /// The class has no OptIn JsonObject attribute, so the serializer's default member rules
        /// decide which members are written, not only the JsonProperty ones.
        /// </summary>
        public SearchBarWebObject(string name) : base(name) { }

        [Newtonsoft.Json.JsonProperty]
        public string TargetListComponentName { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public string SearchAttributeName { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public string Help { get; set; }
        /// <summary>
        /// Width as a float; its meaning and range are left to the client that reads it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public float WidthPC { get; set; }
        [Newtonsoft.Json.JsonProperty]
        public string HintText { get; set; }
    }
}
