/*
 * JSON payload for a 3D view. It is a named data object whose only opted-in member is its body
 * list, which starts empty so callers can append to it directly.
 */
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Geometry;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [JsonObject(MemberSerialization.OptIn)]
    public class AssemblyWebObject : DataWebObject
    {
        public AssemblyWebObject(string name) : base(name)
        {
            Bodies = new List<BodyWebObject>();
        }

        [JsonProperty]
        public List<BodyWebObject> Bodies
        {
            get;
            set;
        }
    }
}
