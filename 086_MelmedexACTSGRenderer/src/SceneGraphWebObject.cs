/*
 * Data model for the scene-graph web component; with opt-in JSON, Resize is the only member
 * declared here that is serialized.
 */
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Newtonsoft.Json;

namespace Melmedex.ACT.SGRenderer
{
  [JsonObject(MemberSerialization.OptIn)]
  public class SceneGraphWebObject : DataWebObject
  {
    public SceneGraphWebObject(string name)
      : base(name)
    {
    }

    [JsonProperty]
    public CallbackWebObject Resize { get; set; }
  }
}
