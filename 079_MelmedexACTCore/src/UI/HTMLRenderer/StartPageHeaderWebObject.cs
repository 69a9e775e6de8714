/*
 * Holds a start page header's icon and title strings, each marked for JSON serialization.
 */
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
  public class StartPageHeaderWebObject : DataWebObject
  {
    public StartPageHeaderWebObject(string name)
      : base(name)
    {
    }

    [JsonProperty]
    public string Icon
    {
      set;
      get;
    }
    [JsonProperty]
    public string Title
    {
      set;
      get;
    }
  }
}
