/*
 * Server-side renderer for an editor component: it keeps the editor's state in an EditorWebObject
 * and pushes each change to the client as a named message. Client events such as intellisense
 * requests, command execution, history navigation and search, focus loss and gutter clicks come
 * back through CallbackWebObject handlers that Initialize registers. Initialize must run before
 * any member that touches _editorWebObject, because that field is only assigned there.
 * Intellisense works only after Scope is set, and the history features do nothing until
 * HistoryCommands is assigned. The history index counts back from the newest command, with -1
 * meaning no entry is shown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Console.History;
using Melmedex.ACT.Console.Intellisense;
using Melmedex.ACT.Console.Snippets;
using Microsoft.Scripting.Hosting;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("editorComponent", true)]
    public class EditorComponentRenderer : ComponentRenderer
    {
        #region members

        /// <summary>
        /// Script scope that feeds intellisense; it is null until Scope or SetDefaultScope assigns
        /// it, and Initialize resets it to null.
        /// </summary>
        private ScriptScope _scope;
        private EditorWebObject _editorWebObject;
        /// <summary>
        /// Offset back from the newest history entry now in the editor, where 0 is the newest and
        /// -1 means none. It is reset to -1 by Initialize and after a non-blank command runs while
        /// history is present.
        /// </summary>
        private int _currentHistoryIndex;
        /// <summary>
        /// History store used for arrow-key navigation and history search; while it is null, every
        /// history callback returns without effect.
        /// </summary>
        private Commands _historyCommands;
        /// <summary>
        /// Read only when the Scope setter builds a new IntellisenseEngine, so changing it does not
        /// affect an engine that already exists.
        /// </summary>
        private bool _showUnpublishedProposals;
        /// <summary>
        /// Rebuilt on every Scope assignment; while null, intellisense requests are answered with
        /// an empty IntellisenseInfo.
        /// </summary>
        private IntellisenseEngine _intellisense;
        /// <summary>
        /// Breakpoints whose EnabledChanged this renderer subscribed to, kept so the next
        /// SetBreakpoints can unsubscribe them before replacing the list.
        /// </summary>
        private readonly List<IBreakpoint> _attachedBreakpoints = new List<IBreakpoint>();

        #endregion

        #region events

        /// <summary>
        /// Raised from client callbacks: the clicked gutter row, the content and interaction flag
        /// on focus loss, and the joined command text on execution.
        /// </summary>
        public event EventHandler<IntegerChangedEventArgs> GutterClicked;
        public event EventHandler<LostFocusEventArgs> OnLostFocus;
        public event EventHandler<OnExecutionEventArgs> ExecutionCalled;

        #endregion events

        #region constructors

        public EditorComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component) : base(container, parent, layoutDefinition, definition, component)
        {
            
        }
        #endregion

        #region methods

        protected override DataWebObject InternalCreateData()
        {
            // Initialize later casts _data to EditorWebObject, so the type created here and that
            // cast must stay in step.
            return new EditorWebObject(_componentWebObject.Name);
        }

        /// <summary>
        /// Initialize executed during executed during CStart to initialize the data bindings between the server and client sie. <see cref="Initialize"/> is executed after the client has been created and all properties set.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            _showUnpublishedProposals = false;
            _currentHistoryIndex = -1;
            // Relies on base.Initialize having left the EditorWebObject from InternalCreateData in
            // _data.
            _editorWebObject = (EditorWebObject)_data;
            // Clearing scope, engine and history means a repeated Initialize drops whatever an
            // earlier setup attached.
            _scope = null;
            _intellisense = null;
            _historyCommands = null;
            //register webobject callbacks

            // handler to update the server side info's object (kind of a CallbackDataWebObject but works the other on, data -> js -> net -> js -> data)
            _editorWebObject.OnUpdateIntellisenseInfo = new Melmedex.ACT.Core.UI.HTMLRenderer.CallbackWebObject("OnUpdateIntellisenseInfo", Container);
            _editorWebObject.OnUpdateIntellisenseInfo.Called += OnUpdateIntellisenseInfoCalled;
            // Locking is turned off only for the intellisense and lost-focus callbacks; the other
            // callbacks keep the CallbackWebObject defaults.
            _editorWebObject.OnUpdateIntellisenseInfo.LockOnCall = false;
            _editorWebObject.OnUpdateIntellisenseInfo.AutoUnlock = false;
            _editorWebObject.OnUpdateIntellisenseInfo.LockOnCall = false;
            //handlers for interactions with the user in the editor
            //when the editor predefines the command when pressing enter or ctrl enter (to run the command) we need to notify the server side
            _editorWebObject.ExecuteCommand = new Melmedex.ACT.Core.UI.HTMLRenderer.CallbackWebObject("ExecuteCommand", Container);
            _editorWebObject.ExecuteCommand.Called += ExecuteCommandOnCalled;

            //notifies the server side if the user uses the up or down arrow keys
            _editorWebObject.NavigateThroughHistory = new Melmedex.ACT.Core.UI.HTMLRenderer.CallbackWebObject("NavigateThroughHistory", Container);
            _editorWebObject.NavigateThroughHistory.Called += NavigateThroughHistoryOnCalled;

            //notifies the server side that an up or down arrow key is pressed w/r/t search history
            _editorWebObject.OnHistorySearch = new Melmedex.ACT.Core.UI.HTMLRenderer.CallbackWebObject("OnHistorySearch", Container);
            _editorWebObject.OnHistorySearch.Called += OnHistorySearchCalled;

            //notifies the server side that the user pressed esc to quite the search history
            _editorWebObject.OnResetHistorySearch = new Melmedex.ACT.Core.UI.HTMLRenderer.CallbackWebObject("OnResetHistorySearch", Container);
            _editorWebObject.OnResetHistorySearch.Called += OnResetHistorySearchCalled;

            //notifies the sever sideLostFocus event server-side, also providing the current content of the editor box
            _editorWebObject.OnLostFocus = new Melmedex.ACT.Core.UI.HTMLRenderer.CallbackWebObject("OnLostFocus", Container);
            _editorWebObject.OnLostFocus.Called += OnLostFocusOnCalled;
            _editorWebObject.OnLostFocus.AutoUnlock = false;
            _editorWebObject.OnLostFocus.LockOnCall = false;

            //notification the server side when a user clicks on a line number in the gutter
            _editorWebObject.OnGutterClicked = new Melmedex.ACT.Core.UI.HTMLRenderer.CallbackWebObject("OnGutterClicked", Container);
            _editorWebObject.OnGutterClicked.Called += OnGutterClicked;

            // A fresh list that AddAnnotation and ClearAnnotations change in place, resending the
            // whole list each time.
            _editorWebObject.Annotations = new List<IEditorAnnotation>();
            //layouting defaults
            _editorWebObject.ShowLineNumbers = false;
            _editorWebObject.UseConsoleKeyBinding = false;
            _editorWebObject.UseAutoResizing = true;
            _editorWebObject.FontSize = 10;
            _editorWebObject.EditorMode = EditorMode.Python;
            _editorWebObject.ReadOnly = false;
        }

        public void SetDefaultScope()
        {
            // Goes through the Scope setter so an intellisense engine is built at once; the cast
            // throws if the container's renderer is not a UIRenderer.
            Scope = ((UIRenderer)this.Container.Renderer).ApplicationContext.ApplicationAPI.CreateScriptScope("__defaultScope__", false);
        }

        public ScriptScope Scope
        {
            get { return _scope; }
            set
            {
                _scope = value;
                // The engine is recreated on every set, even when the value is null, and takes the
                // ShowUnpublishedProposals value current at that moment.
                _intellisense = new IntellisenseEngine(_scope, _showUnpublishedProposals);
            }
        }

        public Commands HistoryCommands
        {
            get { return _historyCommands; }
            set
            {
                // Assigning a new store does not reset _currentHistoryIndex.
                _historyCommands = value;
            }
        }
        public bool UseConsoleKeyBinding
        {
            // This property and UseAutoResizing only change the data object and send no message,
            // unlike ShowLineNumbers, FontSize and the others.
            get { return _editorWebObject.UseConsoleKeyBinding; }
            set { _editorWebObject.UseConsoleKeyBinding = value; }
        }

        public bool UseAutoResizing
        {
            get { return _editorWebObject.UseAutoResizing; }
            set
            {
              _editorWebObject.UseAutoResizing = value;
            }
        }

        public string Content
        {
            get { return _editorWebObject.Content; }
            set 
            {
                _editorWebObject.Content = value;
                // The SetContent message carries the full text; history navigation also uses this
                // setter to show a recalled command.
                SendMessage(EditorWebObject.MessageType.SetContent, value);
            }
        }

        public void AppendContent(string value)
        {
            // AddedContent holds only the latest appended piece; Content on the server is not
            // updated with it.
            _editorWebObject.AddedContent = value;
            SendMessage(EditorWebObject.MessageType.AppendContent, value);
        }

        public bool ShowUnpublishedProposals
        {
            get { return _showUnpublishedProposals; }
            // Only engines built by later Scope assignments see a change here.
            set { _showUnpublishedProposals = value; }
        }

        private void SendMessage(EditorWebObject.MessageType messageType, object obj)
        {
            // The message name sent to the client is the enum member's name, such as "SetContent".
            SendMessage(messageType.ToString(), obj, true);
        }

        public void SetSnippets(IList<Snippet> snippets)
        {
            _editorWebObject.Snippets = snippets;
            SendMessage(EditorWebObject.MessageType.UpdateSnippets, _editorWebObject.Snippets);
        }

        public void SetBreakpoints(IList<IBreakpoint> breakpoints)
        {
            // Old breakpoints are unsubscribed first so they stop sending enable or disable
            // messages once they leave the list.
            foreach (var attached in _attachedBreakpoints)
            {
                attached.EnabledChanged -= OnBreakpointEnabledChanged;
            }
            _attachedBreakpoints.Clear();
            // The foreach below requires a non-null list.
            _editorWebObject.Breakpoints = breakpoints;
            foreach (var breakpoint in _editorWebObject.Breakpoints)
            {
                // Removing before adding leaves one subscription per breakpoint, even if the same
                // instance appears twice in the list.
                breakpoint.EnabledChanged -= OnBreakpointEnabledChanged;
                breakpoint.EnabledChanged += OnBreakpointEnabledChanged;
                _attachedBreakpoints.Add(breakpoint);
            }
            SendMessage(EditorWebObject.MessageType.SetBreakpoints, _editorWebObject.Breakpoints);
        }

        private void OnBreakpointEnabledChanged(object sender, EventArgs args)
        {
            // Senders that are not IBreakpoint are ignored; the single breakpoint is sent with a
            // message chosen by its current IsEnabled.
            var breakpoint = sender as IBreakpoint;
            if (breakpoint == null) return;
            if (breakpoint.IsEnabled)
            {
                SendMessage(EditorWebObject.MessageType.EnableBreakpoint, breakpoint);
            }
            else
            {
                SendMessage(EditorWebObject.MessageType.DisableBreakpoint, breakpoint);
            }
        }

        public bool ShowLineNumbers
        {
            get { return _editorWebObject.ShowLineNumbers; }
            set
            {
                _editorWebObject.ShowLineNumbers = value;
                SendMessage(EditorWebObject.MessageType.ShowLineNumbers, value);
            }
        }
        public int FontSize
        {
            get { return _editorWebObject.FontSize; }
            set
            {
                _editorWebObject.FontSize = value;
                SendMessage(EditorWebObject.MessageType.FontSize, value);
            }
        }

        public EditorMode EditorMode
        {
            get { return _editorWebObject.EditorMode; }
            set
            {
                _editorWebObject.EditorMode = value;
                SendMessage(EditorWebObject.MessageType.EditorMode, value);
            }
        }

        public bool ReadOnly
        {
            get { return _editorWebObject.ReadOnly; }
            set
            {
                // Sends a ReadOnly message, while SetReadOnly sends a SetReadOnly message for the
                // same flag.
                _editorWebObject.ReadOnly = value;
                SendMessage(EditorWebObject.MessageType.ReadOnly, value);
            }
        }

        public void AddAnnotation(EditorAnnotation editorAnnotation)
        {
            _editorWebObject.Annotations.Add(editorAnnotation);
            SendMessage(EditorWebObject.MessageType.SetAnnotations, _editorWebObject.Annotations);
        }

        public void ClearAnnotations()
        {
            _editorWebObject.Annotations.Clear();
            SendMessage(EditorWebObject.MessageType.SetAnnotations, _editorWebObject.Annotations);
        }

        public void ClearHighlight()
        {
            // An empty list tells the client to drop all highlights.
            _editorWebObject.LineHighlighted = new List<int>();
            SendMessage(EditorWebObject.MessageType.HighlightLines, _editorWebObject.LineHighlighted);
        }

        public void HighlightLine(int lineIndex)
        {
            // Replaces any earlier highlights with just this line.
            _editorWebObject.LineHighlighted = new List<int>(){lineIndex};
            SendMessage(EditorWebObject.MessageType.HighlightLines, _editorWebObject.LineHighlighted);
        }

        public void HighlightLines(List<int> lineIndices )
        {
            // The caller's list is stored as is, not copied.
            _editorWebObject.LineHighlighted = lineIndices;
            SendMessage(EditorWebObject.MessageType.HighlightLines, _editorWebObject.LineHighlighted);
        }

        public void SetReadOnly(bool readOnly)
        {
            _editorWebObject.ReadOnly = readOnly;
            SendMessage(EditorWebObject.MessageType.SetReadOnly, _editorWebObject.ReadOnly);
        }

        public void OpenHistorySearch()
        {
            // Without a history store the search is not opened on the client.
            if (_historyCommands == null) return;
            SendMessage(EditorWebObject.MessageType.OpenHistorySearch, null);
        }

        #region event handlers

        internal void UpdateScopeVariables()
        {
            // Without an engine nothing is sent; otherwise the engine refreshes its scope
            // variables and the info for an empty expression is pushed.
            if (_intellisense == null) return;
            _intellisense.UpdateScopeVariables();
            this._editorWebObject.IntellisenseInfo = _intellisense.Info("");
            SendMessage(EditorWebObject.MessageType.UpdateIntellisenseInfo, _editorWebObject.IntellisenseInfo);
        }

        /// <summary>
        /// User function to send a empty information as <see cref="IntellisenseInfo"/> object.
        /// </summary>
        /// <param name="expression">Expression which caused the update.</param>
        private void SendEmptyCompletion(string expression)
        {
            _editorWebObject.IntellisenseInfo = new IntellisenseInfo();
            SendMessage(EditorWebObject.MessageType.UpdateIntellisenseInfo, _editorWebObject.IntellisenseInfo);
        }
        

        /// <summary>
        /// The event is triggered when the user types in the editor and input could possible
        /// interesting in the client side intellisense environment. On the client side a update
        /// is triggered which updates the underlying html info object which a this.onUpdateInfo = button.get_data()
        /// else we loose the declared function and need to rebind it.
        /// <param name="callbackWebObject">The calling <see cref="CallbackWebObject"/></param>
        /// <param name="callbackEventArgs">The event description containing the parameter passed by the client side call.</param>
        /// </summary>
        private void OnUpdateIntellisenseInfoCalled(Melmedex.ACT.Core.UI.HTMLRenderer.CallbackWebObject callbackWebObject, CallbackEventArgs callbackEventArgs)
        {
            // Args[0] is the expression typed on the client; if there is no engine or Info throws,
            // the client gets an empty IntellisenseInfo, so a reply is always sent.
            var expression = callbackEventArgs.WebObject.Args[0].ToString();
            if (_intellisense == null)
            {
                SendEmptyCompletion(expression);
                return;
            }
            try
            {
                _editorWebObject.IntellisenseInfo = _intellisense.Info(expression);
                SendMessage(EditorWebObject.MessageType.UpdateIntellisenseInfo, _editorWebObject.IntellisenseInfo);
            }
            catch (Exception)
            {
                SendEmptyCompletion(expression);
            }
        }

        private void ExecuteCommandOnCalled(Melmedex.ACT.Core.UI.HTMLRenderer.CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            // Args[0] is a JSON array of lines joined with Environment.NewLine; for example
            // ["a=1","print(a)"] becomes two lines in one string.
            string[] commandLines = ((JArray)callbackEventArgs.WebObject.Args[0]).Select(x => (string)x).ToArray();
            var command = string.Join(Environment.NewLine, commandLines);
            // ExecutionCalled is raised even for a blank command, with this renderer as sender.
            if (ExecutionCalled != null)
            {
                ExecutionCalled(this, new OnExecutionEventArgs(command));
            }
            if (!string.IsNullOrWhiteSpace(command) && _historyCommands != null)
            {
                // The next "previous" then moves from -1 to 0, the newest entry.
                _currentHistoryIndex = -1;
            }
        }

        private void NavigateThroughHistoryOnCalled(Melmedex.ACT.Core.UI.HTMLRenderer.CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            if (_historyCommands == null) return;

            var commandString = callbackEventArgs.WebObject.Args[0].ToString();

            switch (commandString)
            {
                // "previous" steps toward older entries, capped by Length - 1 and Capacity; with
                // Length 3 the index goes -1, 0, 1, 2, and further presses return without change.
                case "previous":
                    if (_currentHistoryIndex < _historyCommands.Capacity && (_currentHistoryIndex < (_historyCommands.Length - 1)))
                    {
                        _currentHistoryIndex++;
                    }
                    else
                    {
                        return;
                    }
                    break;
                // "next" steps toward newer entries but stops at 0, so it cannot return to -1; at
                // 0 it returns without change.
                case "next":
                    if (_currentHistoryIndex > 0)
                    {
                        _currentHistoryIndex--;
                    }
                    else
                    {
                        return;
                    }
                    break;
            }

            // Any other argument skips the switch and reloads the entry at the current index.
            var command = _historyCommands.GetCommandFromEnd(_currentHistoryIndex);
            // Assigning Content sends SetContent so the editor shows the recalled command.
            Content = command;
        }

        
        private void OnLostFocusOnCalled(Melmedex.ACT.Core.UI.HTMLRenderer.CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            var content = callbackEventArgs.WebObject.Args[0].ToString();
            // Args[1] is cast to bool; the content comes from the client, so it is stored locally
            // without a message back.
            var interactGUI = (bool)callbackEventArgs.WebObject.Args[1];
            _editorWebObject.Content = content;
            if (OnLostFocus != null)
            {
                // The sender passed on is the callback object, not this renderer as with
                // ExecutionCalled.
                OnLostFocus(sender, new LostFocusEventArgs(interactGUI, content));
            }
        }

        private void OnGutterClicked(Melmedex.ACT.Core.UI.HTMLRenderer.CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            // Args[0] is converted to an int row and passed through unchanged to GutterClicked
            // handlers.
            var row = Convert.ToInt32(callbackEventArgs.WebObject.Args[0]);
            if (GutterClicked != null)
            {
                GutterClicked(sender, new IntegerChangedEventArgs(row));
            }
        }

        private void OnHistorySearchCalled(Melmedex.ACT.Core.UI.HTMLRenderer.CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            if (_historyCommands == null) return;
            // Args[0] is the search text and Args[1] the direction; any direction other than
            // exactly "Up" counts as Down.
            var command = (callbackEventArgs.WebObject.Args[0]).ToString();
            var searchDirectionString = callbackEventArgs.WebObject.Args[1].ToString();
            if (string.IsNullOrWhiteSpace(command))
            {
                // Blank search text resets the last match and sends nothing to the client.
                _historyCommands.ResetLastSearchMatch();
                return;
            }
            var direction = searchDirectionString == "Up" ? SearchDirection.Up : SearchDirection.Down;
            string match = _historyCommands.NextMatch(command, direction, true);
            
            // The match found is sent back for the client to show.
            SendMessage(EditorWebObject.MessageType.SetHistorySearchMatch, match);
        }

        private void OnResetHistorySearchCalled(Melmedex.ACT.Core.UI.HTMLRenderer.CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            if (_historyCommands == null) return;
            _historyCommands.ResetLastSearchMatch();
        }

        #endregion event handlers

        public static EditorMode GetEditorModeWithExtension(string extension)
        {
            // Null or empty gives Plain_Text, and one leading dot is stripped.
            if (string.IsNullOrEmpty(extension))
            {
                return EditorMode.Plain_Text;
            }

            if (extension.StartsWith("."))
            {
                extension = extension.Substring(1);
            }

            // Matches are exact and case-sensitive: ".cpp" becomes "cpp" and gives C_CPP, while
            // ".PY" or "..py" gives Plain_Text.
            EditorMode editorMode = EditorMode.Plain_Text;
            if (extension == "html")
            {
                editorMode = EditorMode.Html;
            }
            else if (extension == "js")
            {
                editorMode = EditorMode.Javascript;
            }
            else if (extension == "py")
            {
                editorMode = EditorMode.Python;
            }
            else if (extension == "css")
            {
                editorMode = EditorMode.Css;
            }
            else if (extension == "cs")
            {
                editorMode = EditorMode.CSharp;
            }
            else if (extension == "c" || extension == "cpp")
            {
                editorMode = EditorMode.C_CPP;
            }
            else if (extension == "xml")
            {
                editorMode = EditorMode.Xml;
            }
            else if (extension == "json")
            {
                editorMode = EditorMode.Json;
            }
            return editorMode;
        }

        public void Undo()
        {
            // Undo and Redo send no payload; the change happens on the client, and Content on the
            // server is not updated.
            this.SendMessage(EditorWebObject.MessageType.Undo, null);
        }

        public void Redo()
        {
            this.SendMessage(EditorWebObject.MessageType.Redo, null);
        }
        #endregion methods 
    }
}
