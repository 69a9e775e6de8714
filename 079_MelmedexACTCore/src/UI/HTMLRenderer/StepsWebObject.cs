/*
 * Serializes a list of steps: each StepWebObject carries a name, description and current and
 * enabled flags, and StepsWebObject holds them in Steps.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
  [JsonObject(MemberSerialization.OptIn)]
  public class StepWebObject : WebObject
  {
    [JsonProperty]
    public string Name
    {
      get;
      set;
    }

    [JsonProperty]
    public string Description
    {
      get;
      set;
    }

    [JsonProperty]
    public bool Current
    {
      get;
      set;
    }

    [JsonProperty]
    public bool Enabled
    {
      get;
      set;
    }
  }

  [JsonObject(MemberSerialization.OptIn)]
  public class StepsWebObject : DataWebObject
  {
    public StepsWebObject(string name)
      : base(name)
    {
      // Starting with an empty list lets steps be added without a null check.
      Steps = new List<StepWebObject>();
    }

    [JsonProperty]
    public List<StepWebObject> Steps
    {
      get;
      set;
    }
  }
}
