using Melmedex.ACT.Interfaces.UserInterface.Components;
using Newtonsoft.Json;
using System;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Event args for HoverState changed events.
    /// </summary>
    public class HoverStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is hovered.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is hovered; otherwise, <c>false</c>.
        /// </value>
        public bool Hovered { get; set; }
    }

    /// <summary>
    /// Implementation of <see cref="IButtonComponentRenderer"/> for HTML5.
    /// </summary>
    public class ButtonComponentWebObject : DataWebObject
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ButtonComponentWebObject"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ButtonComponentWebObject(string name) : base(name)
        {
            // Every property starts with an explicit value, so the serialized button always has
            // defaults the page can rely on.
            this.Caption = "";
            this.Image = "";
            this.Used = false;
            this.Disabled = false;
            // A CaptionSize of -1 means no size has been set.
            this.CaptionSize = -1;
            // These width and height values are strings and stay null until set, so null means no
            // size has been given.
            this.ImageWidth = null;
            this.ImageHeight = null;
            this.TotalWidth = null;
            this.TotalHeight = null;
            // The colors are null until set, which means no color has been specified.
            this.BackgroundColor = null;
            this.UsedBackgroundColor = null;
            this.FitWidthToText = false;
            this.FixSize = false;
            this.TextColor = null;
            this.UsedTextColor = null;
            // Text may wrap by default. Set this to false to keep the caption on one line.
            this.AllowTextBreak = true;
            this.IsDropDown = false;
        }
        #endregion
        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        [JsonProperty]
        public string Caption { set; get; }
        /// <summary>
        /// Gets or sets the size of the caption.
        /// </summary>
        /// <value>The size of the caption.</value>
        [JsonProperty]
        public int CaptionSize { set; get; }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>The image.</value>
        [JsonProperty]
        public string Image { set; get; }
        /// <summary>
        /// Gets or sets the width of the image.
        /// </summary>
        /// <value>The width of the image.</value>
        [JsonProperty]
        public string ImageWidth { get; set; }
        /// <summary>
        /// Gets or sets the height of the image.
        /// </summary>
        /// <value>The height of the image.</value>
        [JsonProperty]
        public string ImageHeight { get; set; }
        /// <summary>
        /// Gets or sets the total width.
        /// </summary>
        /// <value>The total width.</value>
        [JsonProperty]
        public string TotalWidth { get; set; }
        /// <summary>
        /// Gets or sets the total height.
        /// </summary>
        /// <value>The total height.</value>
        [JsonProperty]
        public string TotalHeight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ButtonComponentWebObject"/> should be visually marked as used.
        /// </summary>
        /// <value><c>true</c> if used; otherwise, <c>false</c>.</value>
        [JsonProperty]
        public bool Used { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is disabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if disabled; otherwise, <c>false</c>.
        /// </value>
        [JsonProperty]
        public bool Disabled { get; set; }
        /// <summary>
        /// Gets or sets the click <see cref="CallbackWebObject"/>.
        /// </summary>
        [JsonProperty]
        public CallbackWebObject Clicked { get; set; }
        /// <summary>
        /// Gets or sets the hover state changed callback.
        /// </summary>
        /// <value>The hover state changed.</value>
        [JsonProperty]
        public CallbackWebObject HoverStateChanged { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether click should be triggered.
        /// </summary>
        /// <value>
        /// true if click should be triggered.
        /// </value>
        [JsonProperty]
        public bool TriggerClick { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether right click should be triggered.
        /// </summary>
        /// <value>
        /// true if right click should be triggered.
        /// </value>
        [JsonProperty]
        public bool TriggerRightClick { get; set; }

        /// <summary>
        /// This callback is sent alongside Clicked and is fired by a right click.
        /// </summary>
        [JsonProperty]
        public CallbackWebObject RightClicked { get; set; }

        /// <summary>
        /// These colors are used when the button is not in the used state.
        /// </summary>
        [JsonProperty]
        public string BackgroundColor { get; set; }

        [JsonProperty]
        public string TextColor { get; set; }

        /// <summary>
        /// These colors are used when Used is true.
        /// </summary>
        [JsonProperty]
        public string UsedBackgroundColor { get; set; }

        [JsonProperty]
        public string UsedTextColor { get; set; }

        /// <summary>
        /// Fit width to text. If true, any width set will be discarded.
        /// </summary>
        [JsonProperty]
        public bool FitWidthToText { get; set; }

        /// <summary>
        /// Fixes width and height of the button. Therefore the button will not adapt with text.
        /// </summary>
        [JsonProperty]
        public bool FixSize { get; set; }

        /// <summary>
        /// Should line break on text elements get allowed?
        /// </summary>
        [JsonProperty]
        public bool AllowTextBreak { get; set; }

        /// <summary>
        /// Indicates whether this instance is a drop down. true if drop down otherwise false.
        /// </summary>
        [JsonProperty]
        public bool IsDropDown { get; set; }
    }
}
