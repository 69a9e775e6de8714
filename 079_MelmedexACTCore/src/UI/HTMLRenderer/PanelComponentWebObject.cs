/*
 * Serialized panel data whose Components list, empty at construction, holds the web objects of the
 * panel's children.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [JsonObject(MemberSerialization.OptIn)]
    public class PanelComponentWebObject : DataWebObject
    {
        public PanelComponentWebObject(string name) : base(name)
        {
            Components = new List<ComponentWebObject>();
        }

        [JsonProperty]
        public List<ComponentWebObject> Components { get; set; }
    }
}
