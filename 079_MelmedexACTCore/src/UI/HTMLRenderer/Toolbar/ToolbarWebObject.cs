/*
 * Carries a named toolbar's tools and a tool-type string for JSON output. Because serialization is
 * opt-in, only members marked JsonProperty are written.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents;
using Melmedex.ACT.Core.UI.HTMLRenderer.Toolbar;

namespace Melmedex.ACT.Core.UI.HTMLRenderer.Toolbar
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ToolbarWebObject : DataWebObject
    {
        /// <summary>
        /// The constructor sets neither member, so Tools and ToolTypes stay null until a caller
        /// assigns them.
        /// </summary>
        public ToolbarWebObject(string name)
            : base(name)
        {
        }
        /// <summary>
        /// The collection of tools to be displayed in the Toolbar
        /// </summary>
        [JsonProperty]
        public List<ITool> Tools { get; set; }

        [JsonProperty]
        public String ToolTypes { get; set; }



    }
}
