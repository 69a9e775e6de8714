/*
 * Holds the serializable data objects sent to the client. ComponentListWebObject carries a list's
 * layout settings and the ordered web objects of its children. ComponentWebObject carries one
 * component's state: attachments and offsets, sizes, CSS, class names, callbacks and its name
 * path. Only members marked JsonProperty are serialized, because the class opts in.
 */
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Interfaces.UserInterface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    public partial class ComponentListWebObject : DataWebObject
    {
        /// <summary>
        /// Defaults: one column, vertical-left alignment, no offsets or top margin, and an empty
        /// child list.
        /// </summary>
        public ComponentListWebObject(String name) : base(name)
        {
            MaxColumnCount = 1;
            Alignment = Interfaces.UserInterface.Components.ComponentListAlignment.VerticalLeft;
            Datas = new List<ComponentWebObject>();
            VerticalOffset = 0f;
            HorizontalOffset = 0f;
            TopMargin = 0;
        }

        /// <summary>
        /// Number of column. Component will be alignement like this:
        ///    0 2 4 ... n
        ///    1 3 5 ... n+1
        /// </summary>
        public int MaxColumnCount { get; set; }

        /// <summary>
        /// Component alignment
        /// </summary>
        public Interfaces.UserInterface.Components.ComponentListAlignment Alignment { get; set; }

        /// <summary>
        /// Abcisse difference between two components
        /// </summary>
        public float VerticalOffset { get; set; }

        /// <summary>
        /// Ordinate difference between two components 
        /// </summary>
        public float HorizontalOffset { get; set; }

        /// <summary>
        /// Set through the list renderer's SetMargin.
        /// </summary>
        public Int32 TopMargin { get; set; }

        /// <summary>
        /// Display order of the children; the list renderer keeps it in step with its renderer
        /// dictionary and sorts ranges of it in place.
        /// </summary>
        public List<ComponentWebObject> Datas { get; set; }
    }
}

namespace Melmedex.ACT.Core.UI
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ComponentWebObject : WebObject
    {
        /// <summary>
        /// Attachments start as empty strings, and offsets, sizes and limits start at zero. The
        /// class-name lists start empty. Path, callbacks, CSS properties and Visible keep their
        /// defaults, so Path is null until it is assigned, and the list renderer's path insertion
        /// needs it set.
        /// </summary>
        public ComponentWebObject(string name)
        {
            Name = name;
            LeftAttachment = "";
            LeftOffset = 0;
            TopAttachment = "";
            TopOffset = 0;
            RightAttachment = "";
            RightOffset = 0;
            BottomAttachment = "";
            BottomOffset = 0;
            HeightType = default(ComponentLengthType);
            HeightValue = 0;
            MaxHeight = 0;
            WidthType = default(ComponentLengthType);
            WidthValue = 0;
            MaxWidth = 0;
            ClassNames = new List<string>();
            RemovedClassNames = new List<String>();
            Tooltip = null;
            TriggerAllClick = false;
        }

        #region Propriétés

        /// <summary>
        /// Nom du composant
        /// </summary>
        [JsonProperty]
        public String Name { get; set; }

        [JsonProperty]
        public Boolean Visible { get; set; }

        //Attach component corners to attachments
        [JsonProperty]
        public String LeftAttachment { get; set; }
        [JsonProperty]
        public int LeftOffset { get; set; }

        [JsonProperty]
        public String TopAttachment { get; set; }
        [JsonProperty]
        public int TopOffset { get; set; }

        [JsonProperty]
        public String RightAttachment { get; set; }
        [JsonProperty]
        public int RightOffset { get; set; }

        [JsonProperty]
        public String BottomAttachment { get; set; }
        [JsonProperty]
        public int BottomOffset { get; set; }

        /// <summary>
        /// Read together with WidthValue; the list renderer's factory methods set percentage.
        /// </summary>
        [JsonProperty]
        public ComponentLengthType WidthType { get; set; }

        [JsonProperty]
        public float WidthValue { get; set; }

        /// <summary>
        /// Zero by default, as are the other size limits.
        /// </summary>
        [JsonProperty]
        public int MaxWidth { get; set; }

        [JsonProperty]
        public int MinWidth { get; set; }

        [JsonProperty]
        public ComponentLengthType HeightType { get; set; }

        [JsonProperty]
        public float HeightValue { get; set; }

        [JsonProperty]
        public int MaxHeight { get; set; }

        [JsonProperty]
        public int MinHeight { get; set; }

        [JsonProperty]
        public String ComponentName { get; set; }

        [JsonProperty]
        public WebObject Model { get; set; }

        [JsonProperty]
        public List<CSSProperty> CSSProperties { get; set; }

        [JsonProperty]
        public CallbackWebObject OnTriggerAction { get; set; }

        [JsonProperty]
        public CallbackWebObject OnReadyStateChange { get; set; }

        [JsonProperty]
        public CallbackWebObject OnLockStateChange { get; set; }

        /// <summary>
        /// Boolean sent alongside OnClick.
        /// </summary>
        [JsonProperty]
        public Boolean ClickHaveACallback { get; set; }

        [JsonProperty]
        public CallbackWebObject OnClick { get; set; }

        [JsonProperty]
        public Boolean RightClickHaveACallback { get; set; }

        [JsonProperty]
        public CallbackWebObject OnRightClick { get; set; }

        [JsonProperty]
        public String DoLock { get; set; }

        [JsonProperty]
        public String DoUnlock { get; set; }

        /// <summary>
        /// Ordered names leading to the component; the list renderer inserts its own name before
        /// the last entry.
        /// </summary>
        [JsonProperty]
        public List<String> Path { get; set; }

        [JsonProperty]
        public Boolean Pinged { get; set; }

        [JsonProperty]
        public CallbackWebObject OnPing { get; set; }

        [JsonProperty]
        public Boolean SetUnready { get; set; }

        /// <summary>
        /// Class names to add, while RemovedClassNames lists class names to take off; both start as
        /// empty lists.
        /// </summary>
        [JsonProperty]
        public List<String> ClassNames { get; set; }

        [JsonProperty]
        public List<String> RemovedClassNames { get; set; }

        [JsonProperty]
        public String Tooltip { get; set; }

        [JsonProperty]
        public String CustomCSS { get; set; }

        [JsonProperty]
        public Boolean TriggerAllClick { get; set; }

        [JsonProperty]
        public Boolean TriggerRightClick { get; set; }

        #endregion
    }
}
