/*
 * Holds the JSON state for a named tree view: the root node with its nested children, the selected
 * node, drag, drop and selection switches, display options, and callback objects for selection,
 * drag end and context-menu clicks.
 */
using Melmedex.ACT.Interfaces.UserInterface;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [JsonObject(MemberSerialization.OptIn)]
    public class TreeWebObject : DataWebObject
    {
        public TreeWebObject(string name) : base(name)
        {
        }

        /// <summary>
        /// Serializing the root also writes every descendant through the items list of TreeNode.
        /// </summary>
        [JsonProperty]
        public TreeNode RootNode { get; set; }

        [JsonProperty]
        public TreeNode SelectedNode { get; set; }

        /// <summary>
        /// Callback object for selection, as opposed to the TriggerSelection string.
        /// </summary>
        [JsonProperty]
        public CallbackWebObject ItemSelected { get; set; }

        [JsonProperty]
        public bool AllowDrag { get; set; }

        [JsonProperty]
        public bool AllowDrop { get; set; }

        [JsonProperty]
        public bool AllowSelection { get; set; }

        [JsonProperty]
        public CallbackWebObject DragEnd { get; set; }

        [JsonProperty]
        public bool HideRootNode { get; set; }

        [JsonProperty]
        public string ToggleMode { get; set; }

        [JsonProperty]
        public string Title { get; set; }

        [JsonProperty]
        public bool Expanded { get; set; }

        [JsonProperty]
        public CallbackWebObject ContextMenuClick { get; set; }

        [JsonProperty]
        public string TriggerSelection { get; set; }

        [JsonProperty]
        public string TriggerContextMenuClick { get; set; }
    }
}
