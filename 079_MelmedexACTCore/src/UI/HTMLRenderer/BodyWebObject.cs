/*
 * One tessellated body in the JSON payload, serialized as its list of faces, which starts empty so
 * faces can be added at once.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BodyWebObject : WebObject
    {
        public BodyWebObject()
        {
            Faces = new List<FaceWebObject>();
        }

        [JsonProperty]
        public List<FaceWebObject> Faces
        {
            get;
            set;
        }
    }
}
