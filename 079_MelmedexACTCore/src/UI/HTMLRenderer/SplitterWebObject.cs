/*
 * Serialized state for a splitter, whose Left property starts true and is written as JSON.
 */
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
  class SplitterWebObject : DataWebObject
  {
    public SplitterWebObject(string name)
      : base(name)
    {
      Left = true;
    }
    [JsonProperty]
    public bool Left
    {
      set;
      get;
    }
  }
}
