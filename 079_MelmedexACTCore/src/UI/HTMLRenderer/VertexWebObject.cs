/*
 * A vertex position serialized as X, Y and Z doubles. WebGLComponentRenderer fills it from three
 * consecutive entries of a face's flat Points array.
 */
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [JsonObject(MemberSerialization.OptIn)]
    public class VertexWebObject : WebObject
    {
        [JsonProperty]
        public double X
        {
            get;
            set;
        }

        [JsonProperty]
        public double Y
        {
            get;
            set;
        }

        [JsonProperty]
        public double Z
        {
            get;
            set;
        }

        public VertexWebObject()
        {
        }
    }
}
