/*
 * Visual style of a task shape, serialized to JSON with every property opted in: size, two fill
 * colours, stroke, and text settings. It can be built with fixed defaults or copied from another
 * style, so a caller can derive a variant without altering the source.
 */
using System;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [JsonObject(MemberSerialization.OptIn)]
    public class TaskStyleWebObject : IWCTaskStyle
    {
        /// <summary>
        /// Defaults are 80 by 20, both fill colours and the stroke set to green hex colours, stroke
        /// width 1, black text of size 12, and TextRefY 0.5.
        /// </summary>
        public TaskStyleWebObject()
        {
            Width = 80;
            Height = 20;
            FillColorGradient1 = "#70ad47";
            FillColorGradient2 = "#70ad47";
            StrokeColor = "#507e32";
            StrokeWidth = 1;
            TextColor = "#000000";
            TextSize = 12;
            TextRefY = 0.5;
        }

        /// <summary>
        /// Copies all nine values one by one, so copyFrom must not be null. Later changes to either
        /// object do not affect the other, because every member is a value type or an immutable
        /// string.
        /// </summary>
        public TaskStyleWebObject(TaskStyleWebObject copyFrom)
        {
            Width = copyFrom.Width;
            Height = copyFrom.Height;
            FillColorGradient1 = copyFrom.FillColorGradient1;
            FillColorGradient2 = copyFrom.FillColorGradient2;
            StrokeColor = copyFrom.StrokeColor;
            StrokeWidth = copyFrom.StrokeWidth;
            TextColor = copyFrom.TextColor;
            TextSize = copyFrom.TextSize;
            TextRefY = copyFrom.TextRefY;
        }

        [JsonProperty]
        public Int32 Width
        {
            get;
            set;
        }
        [JsonProperty]
        public Int32 Height
        {
            get;
            set;
        }
        [JsonProperty]
        public string FillColorGradient1
        {
            get;
            set;
        }
        [JsonProperty]
        public string FillColorGradient2
        {
            get;
            set;
        }
        [JsonProperty]
        public string StrokeColor
        {
            get;
            set;
        }
        [JsonProperty]
        public Int32 StrokeWidth
        {
            get;
            set;
        }
        [JsonProperty]
        public string TextColor
        {
            get;
            set;
        }
        [JsonProperty]
        public Int32 TextSize
        {
            get;
            set;
        }
        [JsonProperty]
        public Double TextRefY
        {
            get;
            set;
        }
    }
}
