/*
 * A triangle serialized as three integers, P1 to P3, each a position in the Vertices list of the
 * same face as filled by WebGLComponentRenderer; all three start at zero.
 */
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FacetWebObject : WebObject
    {
        [JsonProperty]
        public int P1
        {
            get;
            set;
        }

        [JsonProperty]
        public int P2
        {
            get;
            set;
        }

        [JsonProperty]
        public int P3
        {
            get;
            set;
        }

        public FacetWebObject()
        {
        }
    }
}
