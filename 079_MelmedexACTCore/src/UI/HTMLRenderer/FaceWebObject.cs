/*
 * One face of a body in the JSON payload. It holds a vertex list and a triangle list whose entries
 * refer to positions in that vertex list, and both lists start empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FaceWebObject : WebObject
    {
        public FaceWebObject()
        {
            Vertices = new List<VertexWebObject>();
            Facets   = new List<FacetWebObject>();
        }

        [JsonProperty]
        public List<VertexWebObject> Vertices
        {
            get;
            set;
        }

        [JsonProperty]
        public List<FacetWebObject> Facets
        {
            get;
            set;
        }
    }
}
