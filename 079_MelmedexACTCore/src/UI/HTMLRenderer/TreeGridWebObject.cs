/*
 * JSON description of a tree grid: its row model, an editable flag, and callback objects for cell
 * edits, row check and uncheck, and row double clicks. Only members marked JsonProperty are
 * serialized.
 */
using Melmedex.ACT.Interfaces.UserInterface;
using Fleck;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [JsonObject(MemberSerialization.OptIn)]
    public class TreeGridWebObject : DataWebObject
    {
        public enum MessageType
        {
            None,
            IsEditable,
            LockRows
        }

        #region Properties
        [JsonProperty]
        public CallbackWebObject OnCellChanged
        {
            get;
            set;
        }

        [JsonProperty]
        public CallbackWebObject OnRowChecked
        {
            get;
            set;
        }

        [JsonProperty]
        public CallbackWebObject OnRowUnChecked
        {
            get;
            set;
        }

        [JsonProperty]
        public CallbackWebObject OnRowDoubleClicked
        {
            get;
            set;
        }

        /// <summary>
        /// Typed as the interface, so Newtonsoft.Json writes the public members of whatever runtime
        /// model type is assigned.
        /// </summary>
        [JsonProperty]
        public ITreeGridModel TreeGridModel
        {
            get;
            set;
        }

        [JsonProperty]
        public bool IsEditable
        {
            get;
            set;
        }
        #endregion

        public TreeGridWebObject(string name) : base(name)
        {
        }
    }
}
