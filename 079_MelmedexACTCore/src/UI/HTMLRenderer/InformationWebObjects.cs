/*
 * Plain data objects for content panels: a frame file name, raw HTML content, a help file name and
 * content, and a graph that carries only base data. Each serializes just its marked properties.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    using System;
    using Melmedex.ACT.Core.Utilities;
    using Melmedex.ACT.Interfaces.UserInterface;
    using Core.XmlDataModel.UI;
    using Newtonsoft.Json;

    [JsonObject(MemberSerialization.OptIn)]
    public class FrameWebObject : DataWebObject
    {
        public FrameWebObject(string name) : base(name)
        {
        }

        [JsonProperty]
        public String FileName { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class HtmlWebObject : DataWebObject
    {
        public HtmlWebObject(string name) : base(name)
        {
        }

        [JsonProperty]
        public String Content { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class HelpContentWebObject : DataWebObject
    {
        /// <summary>
        /// Help starts with an empty file name and content rather than null, so both serialize as
        /// empty strings until they are set.
        /// </summary>
        public HelpContentWebObject(string name) : base(name)
        {
            this.FileName = "";
            this.Content = "";
        }

        [JsonProperty]
        public String FileName { get; set; }

        [JsonProperty]
        public String Content { get; set; }
    }


    [JsonObject(MemberSerialization.OptIn)]
    public class GraphWebObject : DataWebObject
    {
        public GraphWebObject(string name) : base(name)
        {
        }
    }
}
