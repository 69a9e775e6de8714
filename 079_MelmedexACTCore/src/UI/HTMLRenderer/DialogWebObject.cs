/*
 * Serialized state of a dialog panel: title, position, window behaviour, show and hide callbacks,
 * icon, opacity and animation. The constructor makes a hidden, modal, centered dialog at full
 * opacity with no animation. It can be dragged and resized, but not closed or collapsed, and a
 * click outside does not close it.
 */
using Melmedex.ACT.Interfaces.UserInterface;
using Newtonsoft.Json;
using System;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [JsonObject(MemberSerialization.OptIn)]
    public class DialogWebObject : PanelComponentWebObject
    {
        public DialogWebObject(String name) : base(name) 
        {
            Visible = false;
            Resizable = true;
            Closable = false;
            Draggable = true;
            Collapsable = false;
            ShowHeader = true;
            CloseWhenClickOutside = false;
            Modal = true;
            // The named position "center" is the default; PositionCoordinate stays null.
            PositionStr = "center";
            // Position and size are not kept by default.
            KeepPosition = false;
            KeepDimension = false;
            Opacity = 1d;
            Animation = DialogAnimation.None;
        }

        [JsonProperty]
        public Boolean Visible { get; set; }
        
        [JsonProperty]
        public String Title { get; set; }

        [JsonProperty]
        public String PositionStr { get; set; }

        [JsonProperty]
        public int[] PositionCoordinate { get; set; }

        [JsonProperty]
        public Boolean Closable { get; set; }

        [JsonProperty]
        public Boolean Collapsable { get; set; }

        [JsonProperty]
        public Boolean Draggable { get; set; }

        [JsonProperty]
        public Boolean Resizable { get; set; }

        [JsonProperty]
        public Boolean ShowHeader { get; set; }

        [JsonProperty]
        public Boolean Modal { get; set; }

        [JsonProperty]
        public Boolean CloseWhenClickOutside { get; set; }

        [JsonProperty]
        public CallbackWebObject OnShow { get; set; }

        [JsonProperty]
        public CallbackWebObject OnHide { get; set; }

        [JsonProperty]
        public DialogAlignement Alignement { get; set; }

        [JsonProperty]
        public String Icon { get; set; }
        
        [JsonProperty]
        public Boolean KeepPosition { get; set; }
        
        [JsonProperty]
        public Boolean KeepDimension { get; set; }

        [JsonProperty]
        public Double Opacity { get; set; }

        [JsonProperty]
        public DialogAnimation Animation { get; set; }
    }
}
