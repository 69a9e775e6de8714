using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Console.Intellisense;
using Melmedex.ACT.Console.Snippets;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Class EditorWebObject.
    /// Implements the <see cref="Melmedex.ACT.Core.UI.HTMLRenderer.DataWebObject" />
    /// </summary>
    /// <seealso cref="Melmedex.ACT.Core.UI.HTMLRenderer.DataWebObject" />
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class EditorWebObject : DataWebObject
    {
        #region Nested types

        /// <summary>
        /// Enumeration MessageType
        /// </summary>
        public enum MessageType
        {
            /// <summary>
            /// The none
            /// </summary>
            None,
            /// <summary>
            /// The append content
            /// </summary>
            AppendContent,
            /// <summary>
            /// The set content
            /// </summary>
            SetContent,
            /// <summary>
            /// The update intellisense information
            /// </summary>
            UpdateIntellisenseInfo,
            /// <summary>
            /// The set annotations
            /// </summary>
            SetAnnotations,
            /// <summary>
            /// The show line numbers
            /// </summary>
            ShowLineNumbers,
            /// <summary>
            /// The allow breakpoint
            /// </summary>
            AllowBreakpoint,
            /// <summary>
            /// The update snippets
            /// </summary>
            UpdateSnippets,
            /// <summary>
            /// The set breakpoints
            /// </summary>
            SetBreakpoints,
            /// <summary>
            /// The enable breakpoint
            /// </summary>
            EnableBreakpoint,
            /// <summary>
            /// The disable breakpoint
            /// </summary>
            DisableBreakpoint,
            /// <summary>
            /// The highlight lines
            /// </summary>
            HighlightLines,
            /// <summary>
            /// The set read only
            /// </summary>
            SetReadOnly,
            /// <summary>
            /// The font size
            /// </summary>
            FontSize,
            /// <summary>
            /// The set history search match
            /// </summary>
            SetHistorySearchMatch,
            /// <summary>
            /// The open history search
            /// </summary>
            OpenHistorySearch,
            /// <summary>
            /// The show token tooltip
            /// </summary>
            ShowTokenTooltip,
            /// <summary>
            /// The editor mode
            /// </summary>
            EditorMode,
            /// <summary>
            /// The set content read-only
            /// </summary>
            ReadOnly,
            /// <summary>
            /// The undo
            /// </summary>
            Undo,
            /// <summary>
            /// The redo
            /// </summary>
            Redo,
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="EditorWebObject"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public EditorWebObject(string name)
            : base(name)
        {
        }
        #endregion

        #region Events
        /// <summary>
        /// Gets or sets the on update intellisense information.
        /// </summary>
        /// <value>The on update intellisense information.</value>
        [Newtonsoft.Json.JsonProperty]
        public CallbackWebObject OnUpdateIntellisenseInfo { get; set; }

        /// <summary>
        /// Gets or sets the command executed.
        /// </summary>
        /// <value>The command executed.</value>
        [Newtonsoft.Json.JsonProperty]
        public CallbackWebObject ExecuteCommand { get; set; }

        /// <summary>
        /// Gets or sets the on lost focus.
        /// </summary>
        /// <value>The on lost focus.</value>
        [Newtonsoft.Json.JsonProperty]
        public CallbackWebObject OnLostFocus { get; set; }

        /// <summary>
        /// Gets or sets the on gutter clicked.
        /// </summary>
        /// <value>The on gutter clicked.</value>
        [Newtonsoft.Json.JsonProperty]
        public CallbackWebObject OnGutterClicked { get; set; }

        #endregion

        #region Content
        /// <summary>
        /// Gets or sets the intellisense information.
        /// </summary>
        /// <value>The intellisense information.</value>
        [Newtonsoft.Json.JsonProperty]
        public IntellisenseInfo IntellisenseInfo { get; set; }

        /// <summary>
        /// Called when [word selected].
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public CallbackWebObject OnTextSelected { get; set; }

        /// <summary>
        /// Gets or sets the added content.
        /// </summary>
        /// <value>The added content.</value>
        [Newtonsoft.Json.JsonProperty]
        public string AddedContent { get; set; }
        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        [Newtonsoft.Json.JsonProperty]
        public string Content { get; set; }
        /// <summary>
        /// Gets or sets the content changed.
        /// </summary>
        /// <value>The content changed.</value>
        [Newtonsoft.Json.JsonProperty]
        public CallbackWebObject ContentChanged { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show line numbers].
        /// </summary>
        /// <value><c>true</c> if [show line numbers]; otherwise, <c>false</c>.</value>
        [Newtonsoft.Json.JsonProperty]
        public bool ShowLineNumbers { get; set; }
        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        [Newtonsoft.Json.JsonProperty]
        public int FontSize { get; set; }
        /// <summary>
        /// Gets or sets the annotations.
        /// </summary>
        /// <value>The annotations.</value>
        [Newtonsoft.Json.JsonProperty]
        public List<IEditorAnnotation> Annotations { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use console key binding].
        /// </summary>
        /// <value><c>true</c> if [use console key binding]; otherwise, <c>false</c>.</value>
        [Newtonsoft.Json.JsonProperty]
        public bool UseConsoleKeyBinding { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use automatic resizing].
        /// </summary>
        /// <value><c>true</c> if [use automatic resizing]; otherwise, <c>false</c>.</value>
        [Newtonsoft.Json.JsonProperty]
        public bool UseAutoResizing { get; set; }

        /// <summary>
        /// Gets or sets the navigate through history.
        /// </summary>
        /// <value>The navigate through history.</value>
        [Newtonsoft.Json.JsonProperty]
        public CallbackWebObject NavigateThroughHistory { get; set; }
        #endregion

        #region Breakpoints
        /// <summary>
        /// Gets or sets a value indicating whether [allow breakpoint].
        /// </summary>
        /// <value><c>true</c> if [allow breakpoint]; otherwise, <c>false</c>.</value>
        [Newtonsoft.Json.JsonProperty]
        public bool AllowBreakpoint { get; set; }

        /// <summary>
        /// Gets or sets the breakpoint changed.
        /// </summary>
        /// <value>The breakpoint changed.</value>
        [Newtonsoft.Json.JsonProperty]
        public CallbackWebObject BreakpointChanged { get; set; }

        #endregion

        #region HistorySearch
        /// <summary>
        /// Gets or sets the on history search.
        /// </summary>
        /// <value>The on history search.</value>
        [Newtonsoft.Json.JsonProperty]
        public CallbackWebObject OnHistorySearch { get; set; }

        /// <summary>
        /// Gets or sets the on reset history search.
        /// </summary>
        /// <value>The on reset history search.</value>
        [Newtonsoft.Json.JsonProperty]
        public CallbackWebObject OnResetHistorySearch { get; set; }

        #endregion

        #region Snippets
        /// <summary>
        /// Gets or sets the open reference guide.
        /// </summary>
        /// <value>The open reference guide.</value>
        [Newtonsoft.Json.JsonProperty]
        public CallbackWebObject OpenReferenceGuide { get; set; }

        /// <summary>
        /// Gets or sets the snippets.
        /// </summary>
        /// <value>The snippets.</value>
        [Newtonsoft.Json.JsonProperty]
        public IList<Snippet> Snippets { get; set; }

        #endregion

        #region HighlightLine
        /// <summary>
        /// Gets or sets the line highlighted.
        /// </summary>
        /// <value>The line highlighted.</value>
        [Newtonsoft.Json.JsonProperty]
        public IList<int> LineHighlighted { get; set; }

        #endregion

        #region Breakpoint
        /// <summary>
        /// Gets or sets the breakpoints.
        /// </summary>
        /// <value>The breakpoints.</value>
        [Newtonsoft.Json.JsonProperty]
        public IList<IBreakpoint> Breakpoints { get; set; }

        #endregion

        #region Editor Mode
        /// <summary>
        /// Gets or sets the editor mode.
        /// </summary>
        /// <value>The editor mode.</value>
        [Newtonsoft.Json.JsonProperty]
        public EditorMode EditorMode { get; set; }

        #endregion

        #region ReadOnly
        /// <summary>
        /// Gets or sets a value indicating whether [set content read-only].
        /// </summary>
        /// <value><c>true</c> if [read only]; otherwise, <c>false</c>.</value>
        [Newtonsoft.Json.JsonProperty]
        public bool ReadOnly { get; set; }

        #endregion
    }

    /// <summary>
    /// Class EditorAnnotation.
    /// Implements the <see cref="Melmedex.ACT.Interfaces.UserInterface.Components.IEditorAnnotation" />
    /// </summary>
    /// <seealso cref="Melmedex.ACT.Interfaces.UserInterface.Components.IEditorAnnotation" />
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class EditorAnnotation : IEditorAnnotation
    {
        #region IEditorAnnotation Members
        /// <summary>
        /// Initializes a new instance of the <see cref="EditorAnnotation"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="text">The text.</param>
        /// <param name="row">The row.</param>
        public EditorAnnotation(AnnotationType type, string text, int row)
        {
            // The annotation only reaches the browser through the members marked JsonProperty,
            // because the class opts in to serialization. Row is passed through unchanged and is
            // not checked against the editor's line count. Text may be null.
            Type = type;
            Text = text;
            Row = row;
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        [Newtonsoft.Json.JsonProperty]
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the row.
        /// </summary>
        /// <value>The row.</value>
        [Newtonsoft.Json.JsonProperty]
        public int Row { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [Newtonsoft.Json.JsonProperty]
        public AnnotationType Type { get; set; }
        #endregion
    }
}
