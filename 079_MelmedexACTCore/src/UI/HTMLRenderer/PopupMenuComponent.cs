using System;
using Melmedex.ACT.Interfaces.UserInterface;
using Newtonsoft.Json;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    #region EventArgs

    /// <summary>
    /// Event argument representing mouse position and other informations about a pop up menu event.
    /// </summary>
    public class PopupMenuEventArgs : EventArgs
    {
        /// <summary>
        /// All fields are readonly, so the arguments cannot change after construction.
        /// </summary>
        private readonly int _xPosition;
        private readonly int _yPosition;
        private readonly int _xComponent;
        private readonly int _yComponent;
        private readonly object _tag;

        /// <summary>
        /// Cosntructor of the Event argument.
        /// </summary>
        /// <param name="x">Mouse Position X</param>
        /// <param name="y">Mouse Position Y</param>
        /// <param name="tag">Internal Tag element.</param>
        public PopupMenuEventArgs(int x, int y, object tag) : this(x, y, x, y, tag) {}

        /// <summary>
        /// Cosntructor of the Event argument.
        /// </summary>
        /// <param name="x">Mouse Position X</param>
        /// <param name="y">Mouse Position Y</param>
        /// <param name="xComp">Internal Element Position X</param>
        /// <param name="yComp">Internal Element Position Y</param>
        /// <param name="tag">Internal Tag element.</param>
        public PopupMenuEventArgs(int x, int y, int xComp, int yComp, object tag)
        {
            _xPosition = x;
            _yPosition = y;
            _xComponent = xComp;
            _yComponent = yComp;
            _tag = tag;
        }

        /// <summary>
        /// X coordinate of the click.
        /// </summary>
        public int X { get { return _xPosition; } }

        /// <summary>
        /// Y coordinate of the click.
        /// </summary>
        public int Y { get { return _yPosition; } }

        /// <summary>
        /// X coordinate of the associated component.
        /// </summary>
        public int XComponent { get { return _xComponent; } }

        /// <summary>
        /// Y coordinate of the associated component.
        /// </summary>
        public int YComponent { get { return _yComponent; } }

        /// <summary>
        /// Internal Tag element.
        /// </summary>
        public object Tag { get { return _tag; } }
    }
    #endregion

    #region WebObject

    /// <summary>
    /// Data serialized.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    class PopupMenuWebObject : DataWebObject
    {
        /// <summary>
        /// Only JsonProperty members, under the given camelCase names, are sent to the page.
        /// </summary>
        public PopupMenuWebObject(string name) : base(name) {}

        /// <summary>
        /// Internal Tree of element.
        /// </summary>
        [JsonProperty("menuRoot")]
        public IMenuItem MenuRoot { get; set; }

        /// <summary>
        /// PopupMenu Width.
        /// </summary>
        [JsonProperty("width")]
        public int Width { get; set; }

        /// <summary>
        /// X coordinate.
        /// </summary>
        [JsonProperty("xPosition")]
        public int XPosition { get; set; }

        /// <summary>
        /// Y coordinate.
        /// </summary>
        [JsonProperty("yPosition")]
        public int YPosition { get; set; }

        /// <summary>
        /// Javascript call back.
        /// </summary>
        [JsonProperty]
        public CallbackWebObject OnShow { get; set; }
        /// <summary>
        /// Serialized as-is for the page to read.
        /// </summary>
        [JsonProperty]
        public string TriggerClick { get; set; }
    }
    #endregion
}
