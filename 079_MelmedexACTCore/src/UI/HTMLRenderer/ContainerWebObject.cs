/*
 * Component data that adds one serialized field holding the main component's web object.
 */
using Newtonsoft.Json;
using System;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    public class ContainerWebObject : ComponentWebObject
    {
        public ContainerWebObject(String name) : base(name) { }

        [JsonProperty]
        public ComponentWebObject MainComponent;
    }
}
