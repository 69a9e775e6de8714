using Newtonsoft.Json;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
  /// <summary>
  /// Implementation of <see cref="IBrowserComponentRenderer"/> for HTML5.
  /// </summary>
  public class BrowserComponentWebObject : DataWebObject
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="BrowserComponentWebObject"/> class.
    /// </summary>
    /// <param name="name">The name.</param>
    public BrowserComponentWebObject(string name)
      : base(name)
    {
      // The list starts empty rather than null, so callers can add entries straight away and an
      // empty folder serializes as an empty array.
      this.Elements = new List<BrowserElementWebObject>();
    }
    /// <summary>
    /// Gets or sets the current path.
    /// </summary>
    /// <value>The current path.</value>
    [JsonProperty]
    public string CurrentPath { get; set; }
    /// <summary>
    /// Gets or sets the elements.
    /// </summary>
    /// <value>The elements.</value>
    [JsonProperty]
    public List<BrowserElementWebObject> Elements { get; set; }
  }
}
