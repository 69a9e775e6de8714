using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer.Toolbar
{
    /// <summary>
    /// A message to one tool of the page's toolbar: its id and the arguments of the message.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ToolCallbackWebObject : CallWebObject
    {
        public ToolCallbackWebObject(int toolId)
        {
            ToolId = toolId;
            Args = new List<object>();
        }

        [JsonProperty]
        public int ToolId { get; private set; }
    }
}
