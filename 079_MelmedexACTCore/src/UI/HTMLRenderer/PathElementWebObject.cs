/*
 * Holds the serialized data for one path element: a caption, an image value, and flags for being
 * the first element and for being used, both set to false by the constructor.
 */
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    #region WebObject

    /// <summary>
    /// data serialized.
    /// </summary>
    public class PathElementWebObject : DataWebObject
    {
        [JsonProperty]
        public string Caption;

        [JsonProperty]
        public string Image;

        [JsonProperty]
        public bool IsFirstElement;

        [JsonProperty]
        public bool Used;

        public PathElementWebObject(string name) : base(name)
        {
            IsFirstElement = false;
            Used = false;
        }
    }
    #endregion
}
