/*
 * A Python console panel: SetContext connects an editor, a snippet tree, a history I/O stream, a
 * toolbar and a right-click popup menu to an ApplicationContext. When the editor asks to execute
 * an expression, the script executor runs it against the current scope, and the input, output,
 * return value and error are written to the I/O stream. The scope comes from a toolbar drop-down
 * whose first entry, "None", maps to a default scope and whose other entries map by position to
 * the extensions list. The drop-down is rebuilt whenever an extension loads or unloads, and the
 * command history is saved when the panel prepares to hide. SetContext must run before any handler
 * or the Scope setter, since it assigns every field they use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.ACT.Console.History;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using Microsoft.Scripting.Hosting;


namespace Melmedex.ACT.Core.UI.UIPanels.Console
{
    [UIComponent("consoleComponent")]
    public class ConsoleUIPanel : PanelComponentRenderer
    {
        #region Attributes

        private ApplicationContext _context;
        /// <summary>
        /// Local copy of the context's extensions, kept in the same order as the drop-down entries
        /// after "None", so drop-down index i maps to _extensions[i - 1].
        /// </summary>
        private List<Extension> _extensions;
        /// <summary>
        /// Backing field for Scope, passed to every Execute call; it stays null until Scope is set
        /// or SetDefaultScope runs.
        /// </summary>
        private ScriptScope _scope;
        private string _commandsPath;
        /// <summary>
        /// Created in SetContext with a per-context history file; its History object is also handed
        /// to the editor.
        /// </summary>
        private PythonScriptExecutor _scriptExecutor;
        private EditorComponentRenderer _editorComponent;
        private SnippetTreePanel _snippetTreePanel;
        private HTMLRenderer.Toolbar.ToolbarComponentRenderer _toolbarComponent;
        private ConsoleHelpWindow _helpWindow;
        private IOStreamComponentRenderer _ioStreamComponent;
        /// <summary>
        /// Between ShowIOStreamPopupMenu and a menu-item click, this menu's Tag holds the tag list
        /// of the right-clicked history entry.
        /// </summary>
        private PopupMenuComponentRenderer _historyPopupMenu;

        private IMenuItem _popupCopy;
        /// <summary>
        /// These two items are enabled only when the clicked entry is an input; Copy stays enabled
        /// for every entry type.
        /// </summary>
        private IMenuItem _popupAddSnippet, _popupReplay;

        #endregion
        #region Constructors

        /// <summary>
        /// Only forwards to the base renderer; all wiring happens later in SetContext.
        /// </summary>
        public ConsoleUIPanel(
            UIContainer container,
            PanelComponentRenderer parent,
            LayoutDefinition layoutDefinition,
            XmlDataModel.UI.ComponentDefinition definition,
            XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
        }

        #endregion
        #region Methods

        /// <summary>
        /// Sets the application context (syntax, current extension, scopes, etc.).
        /// </summary>
        /// <param name="context"></param>
        /// <param name="currentExtension"></param>
        public void SetContext(ApplicationContext context, Extension currentExtension = null)
        {
            // Clears only the backing field, so the editor and snippet panel keep any earlier
            // scope until the Scope setter runs.
            _context = context;
            _scope = null;

            // GET EXTENSIONS
            _extensions = _context.Extensions.ToList();

            string currentExtensionName = null;
            _context.ExtensionLoaded += OnExtensionLoaded;
            _context.ExtensionUnloaded += OnExtensionUnloaded;

            // For a context named "Main", the file becomes
            // <UserDataDirectoryPath>/ACT/preferences/CommandHistory_Main.xml, giving each context
            // its own history file.
            string preferencesPath =
                System.IO.Path.Combine(ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath, "ACT", "preferences");
            string commandsPath = System.IO.Path.Combine(preferencesPath, "CommandHistory_" + context.Name + ".xml");
            // The executor comes from the renderer's ApplicationContext manager rather than from
            // the context argument; the flag and history path are passed through unchanged.
            _scriptExecutor =
                ((UIRenderer) Container.Renderer).ApplicationContext.Manager.CreatePythonScriptExecutor(true,
                    commandsPath);

            // PREPARE EDITOR
            _snippetTreePanel = GetComponent<SnippetTreePanel>("Snippets");
            // Selecting a snippet appends its text to the editor, and any change to the tree
            // refreshes the editor's snippet list.
            _snippetTreePanel.SnippetSelected += OnSnippetSelected;
            _snippetTreePanel.SnippetChanged += OnSnippetChanged;
            _snippetTreePanel.SetContext(context);

            _editorComponent = GetComponent<EditorComponentRenderer>("Editor");
            _editorComponent.UseConsoleKeyBinding = true;
            _editorComponent.UseAutoResizing = true;
            // The editor gets the same History instance that ListExecutedCommandsOnClick later
            // reads from the executor.
            _editorComponent.HistoryCommands = _scriptExecutor.History;
            _editorComponent.SetSnippets(_snippetTreePanel.GetAllSnippets());
            _editorComponent.ExecutionCalled += OnExpressionExecutionCalled;

            // BIND IOSTREAM COMPONENT AND POPUP MENU
            _ioStreamComponent = GetComponent("History") as IOStreamComponentRenderer;
            _ioStreamComponent.OnPopupMenuCalled += ShowIOStreamPopupMenu;

            XmlDataModel.UI.Component popupDefinition = new XmlDataModel.UI.Component()
            {
                Name = "popupMenuComponent",
                ComponentType = "popupMenuComponent"
            };

            // The popup is added as an independent component and its result is cast directly; it
            // is shown later at the mouse position.
            _historyPopupMenu =
                (PopupMenuComponentRenderer) AddIndependantComponent(popupDefinition, true);
            _historyPopupMenu.MenuWidth = 100;

            _popupCopy = _historyPopupMenu.AddMenuItem(Message.Format("Copy"), "");
            _popupCopy.OnClick += CopyCommandToClipboard;
            _popupAddSnippet = _historyPopupMenu.AddMenuItem(Message.Format("Add snippet"));
            _popupAddSnippet.OnClick += AddSnippetFromIOStream;
            _popupReplay = _historyPopupMenu.AddMenuItem(Message.Format("Replay"));
            _popupReplay.OnClick += RepeatCommandFromIOStream;

            // Prepare scoping information
            if (currentExtension != null)
            {
                currentExtensionName = currentExtension.Name;
                Scope = currentExtension.ScriptScope;
            }

            // Fill toolbarPanel with commands
            InitToolbar(currentExtensionName);

            // Saving on PrepareHide stores the history each time the panel is hidden.
            PrepareHide += OnPanelHidden;
            _helpWindow = new ConsoleHelpWindow(this);
        }

        /// <summary>
        /// Builds the whole toolbar; it runs once from SetContext and again after each Clear in the
        /// load and unload handlers.
        /// </summary>
        private void InitToolbar(string currentExtension = null)
        {
            _toolbarComponent = GetComponent<HTMLRenderer.Toolbar.ToolbarComponentRenderer>("Toolbar");

            // With extensions A and B this gives ["None", "A", "B"]; for currentExtension "B",
            // IndexOf returns 2, and an unknown name gives -1.
            List<string> scopeNames = new List<string> {"None"};
            scopeNames.AddRange(_extensions.Select(x => x.Name).ToList());

            // EXTENSIONS
            IToolList toolList = _toolbarComponent.AddDropDownList(scopeNames);
            toolList.PlaceHolder = Message.Format("Select scope...");
            toolList.Width = 250;
            toolList.AddSeparator = true;
            toolList.OnSelect += ExtensionSelectionChanged;
            // The load and unload handlers call this with no name, so a rebuilt toolbar does not
            // restore the previous selection.
            if (currentExtension != null)
                toolList.SelectedIndex = scopeNames.IndexOf(currentExtension);

            // SNIPPETS
            IToolButton addSnippetButton = _toolbarComponent.AddButton("addSnippet");
            addSnippetButton.Icon = "images/snippet.png";
            // Both lambdas read the _snippetTreePanel field when clicked, so they act on whatever
            // panel SetContext assigned.
            addSnippetButton.OnClick += (sender, eventArg) => { _snippetTreePanel.AppendSnippet(); };
            addSnippetButton.ToolTip = Message.Format("Add a new snippet.");

            IToolButton addSnippetFolderButton = _toolbarComponent.AddButton("addFolder");
            addSnippetFolderButton.Icon = "images/snippet_folder.png";
            addSnippetFolderButton.OnClick += (sender, eventArg) => { _snippetTreePanel.AppendFolder(); };
            addSnippetFolderButton.ToolTip = Message.Format("Add a new snippet folder.");

            IToolButton importSnippetButton = _toolbarComponent.AddButton("importSnippet");
            importSnippetButton.Icon = "images/load.png";
            importSnippetButton.OnClick += ImportSnippetOnClick;
            importSnippetButton.ToolTip = Message.Format("Import an existing snippets collection.");

            IToolButton exportSnippetButton = _toolbarComponent.AddButton("exportSnippet");
            exportSnippetButton.Icon = "images/unload.png";
            exportSnippetButton.OnClick += ExportSnippetOnClick;
            exportSnippetButton.ToolTip = Message.Format("Export the current snippets collection.");
            exportSnippetButton.AddSeparator = true;

            // CONSOLES
            IToolToggleButton toggleInputsButton = _toolbarComponent.AddToggleButton("toggleInputs");
            toggleInputsButton.Icon = "images/Input.png";
            toggleInputsButton.OnToggle += ToggleInputsOnClick;
            toggleInputsButton.ToolTip = Message.Format("Show/hide the history of inputs.");
            // Each toggle starts checked; its handler calls Hide* with the negated Checked value,
            // so unchecking hides that entry type.
            toggleInputsButton.IsChecked = true;

            IToolToggleButton toggleOutputsButton = _toolbarComponent.AddToggleButton("toggleOutputs");
            toggleOutputsButton.Icon = "images/Output.png";
            toggleOutputsButton.OnToggle += ToggleOutputsOnClick;
            toggleOutputsButton.ToolTip = Message.Format("Show/hide the history of outputs.");
            toggleOutputsButton.IsChecked = true;

            IToolToggleButton toggleErrorsButton = _toolbarComponent.AddToggleButton("toggleErrors");
            toggleErrorsButton.OnToggle += ToggleErrorsOnClick;
            toggleErrorsButton.Icon = "images/error2.png";
            toggleErrorsButton.ToolTip = Message.Format("Show/hide the history of errors.");
            toggleErrorsButton.IsChecked = true;
            toggleErrorsButton.AddSeparator = true;

            IToolButton listCommandsButton = _toolbarComponent.AddButton("listExecutedCommands");
            listCommandsButton.Icon = "images/history.png";
            listCommandsButton.OnClick += ListExecutedCommandsOnClick;
            listCommandsButton.ToolTip = Message.Format("Lists last executed commands.");

            IToolButton reverseSearchButton = _toolbarComponent.AddButton("reverseSearch");
            reverseSearchButton.Icon = "images/search_16.png";
            reverseSearchButton.OnClick += HistorySearchOnClick;
            reverseSearchButton.ToolTip = Message.Format("Search command in the history (Ctrl-R)");
            reverseSearchButton.AddSeparator = true;

            IToolButton cleanButton = _toolbarComponent.AddButton("cleanHistory");
            cleanButton.Icon = "images/clean.png";
            cleanButton.OnClick += CleanHistoryOnClick;
            cleanButton.ToolTip = Message.Format("Clean the history log.");
            cleanButton.AddSeparator = true;

            // HELP WINDOW
            IToolButton helpButton = _toolbarComponent.AddButton("help");
            helpButton.Icon = "images/info.png";
            helpButton.OnClick += HelpOnClick;
            helpButton.ToolTip = Message.Format("Show the help.");
            helpButton.AddSeparator = true;
        }

        /// <summary>
        /// An event fires, when any extension is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnExtensionLoaded(object sender, ApplicationContext.ExtensionEventArgs args)
        {
            // The new extension goes to the end of the list, so it becomes the last drop-down
            // entry once the toolbar is rebuilt.
            _extensions.Add(args.Extension as Extension);
            _toolbarComponent.Clear();
            InitToolbar();
            _toolbarComponent.Refresh();
        }

        /// <summary>
        /// An event fires, when any extension is unloaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnExtensionUnloaded(object sender, ApplicationContext.ExtensionEventArgs args)
        {
            // Any failure while removing or rebuilding is raised as a new Exception with this
            // message and no inner exception.
            try
            {
                _extensions.Remove(args.Extension as Extension);
                _toolbarComponent.Clear();
                InitToolbar();
                _toolbarComponent.Refresh();
            }
            catch
            {
                throw new Exception("The extension could not be unloaded properly.");
            }
        }

        /// <summary>
        /// Sets the default scope in the Console Panel.
        /// </summary>
        public void SetDefaultScope()
        {
            // Requests a script scope named "__defaultScope__" from the application API and routes
            // it through the Scope setter.
            Scope = _context.ApplicationAPI.CreateScriptScope("__defaultScope__");
        }

        /// <summary>
        /// The setter pushes the scope into the editor and the snippet panel, keeping all three in
        /// step; it needs both components, which SetContext fetches.
        /// </summary>
        public ScriptScope Scope
        {
            set
            {
                _scope = value;
                _editorComponent.Scope = _scope;
                _snippetTreePanel.Scope = _scope;
            }
            get { return _scope; }
        }

        /// <summary>
        /// An event fires, when a local extension is selected in the ComboBox
        /// located in the toolbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ExtensionSelectionChanged(object sender, ListItemSelectedEventArgs args)
        {
            // Index 0 ("None") gives null and selects the default scope; index 2 gives
            // _extensions[1], the second extension.
            int index = args.Index;
            Extension extension = index == 0 ? null : _extensions[index - 1];

            if (extension != null)
                Scope = extension.ScriptScope;
            else
                SetDefaultScope();
        }

        /// <summary>
        /// Opens the console help window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HelpOnClick(object sender, EventArgs e)
        {
            _helpWindow.Show();
        }

        /// <summary>
        /// Opens the history search
        /// </summary>
        private void HistorySearchOnClick(object sender, EventArgs e)
        {
            _editorComponent.OpenHistorySearch();
        }

        private void ToggleUnpublishedCompletionOnClick(object sender, ToggleButtonClickedEventArgs args)
        {
            _editorComponent.ShowUnpublishedProposals = args.Checked;
        }

        private void ExportSnippetOnClick(object sender, EventArgs args)
        {
            _snippetTreePanel.Export();
        }

        private void ImportSnippetOnClick(object sender, EventArgs args)
        {
            _snippetTreePanel.Import();
        }

        private void CleanHistoryOnClick(object sender, EventArgs e)
        {
            // Clears only what the I/O stream shows; the executor's command history stays
            // unchanged.
            _ioStreamComponent.ClearContent();
        }

        private void ListExecutedCommandsOnClick(object sender, EventArgs e)
        {
            // With history items "a" and "b", the written text is the header line, then "a" and
            // "b" on separate lines.
            Commands commandHistory = _scriptExecutor.History;
            string history = "Last executed commands:";
            foreach (var item in commandHistory.Items)
            {
                history += Environment.NewLine + item;
            }

            // One output block is written, and only when the I/O stream component exists.
            if (_ioStreamComponent != null)
                _ioStreamComponent.WriteOutput(history);
        }

        private void ToggleErrorsOnClick(object sender, ToggleButtonClickedEventArgs args)
        {
            _ioStreamComponent.HideErrors(!args.Checked);
        }

        private void ToggleOutputsOnClick(object sender, ToggleButtonClickedEventArgs args)
        {
            _ioStreamComponent.HideOutputs(!args.Checked);
        }

        private void ToggleInputsOnClick(object sender, ToggleButtonClickedEventArgs args)
        {
            _ioStreamComponent.HideInputs(!args.Checked);
        }

        private void OnPanelHidden(object sender, EventArgs e)
        {
            // Writes the executor's history to the file path given when it was created.
            _scriptExecutor.SaveHistory();
        }

        private void OnSnippetSelected(object sender, SnippetSelectedEventArgs e)
        {
            // The snippet's value is added to the editor's content without being executed.
            _editorComponent.AppendContent(e.Value);
        }

        private void OnSnippetChanged(object sender, EventArgs e)
        {
            // The editor's whole snippet list is replaced with a fresh read from the tree.
            _editorComponent.SetSnippets(_snippetTreePanel.GetAllSnippets());
        }

        private void OnExpressionExecutionCalled(object sender, OnExecutionEventArgs e)
        {
            // The execution runs inside CBCallDelegate; results are written in the order input,
            // output, formatted return value, error, and blank or whitespace-only input and output
            // are skipped.
            UIRenderer renderer = (UIRenderer) _container.Renderer;
            renderer.ApplicationContext.ApplicationAPI.CBCallDelegate(() =>
            {
                // write input & result to console!
                var result = _scriptExecutor.Execute(e.Expression, _scope);
                if (!string.IsNullOrWhiteSpace(result.Input))
                    _ioStreamComponent.WriteInput(result.Input);
                if (!string.IsNullOrWhiteSpace(result.Output))
                    _ioStreamComponent.WriteOutput(result.Output);
                if (result.ReturnValue != null)
                    _ioStreamComponent.WriteOutput(PythonResultFormatter.Format(result.ReturnValue));
                // look for errors
                if (result.Error != null)
                    _ioStreamComponent.WriteError(result.Error.Message);
            });
            // Runs after CBCallDelegate returns, so the editor can refresh variables from the
            // scope the expression may have changed.
            _editorComponent.UpdateScopeVariables();
        }

        /// <summary>
        /// When a right click operation is performed in the history panel, a popup menu shows up,
        /// displaying the following commands: "copy", "add snippet" and "replay".
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ShowIOStreamPopupMenu(object sender, PopupMenuEventArgs args)
        {
            int x = args.X;
            int y = args.Y;

            // The tag is expected to be a list with the entry text at index 0 and its type at
            // index 1; any other shape fails the cast or the indexing.
            List<object> tags = (List<object>) args.Tag;
            string text = tags[0].ToString();
            string type = tags[1].ToString();

            // Only input entries can become snippets or be replayed; outputs and errors can only
            // be copied.
            if (type == "input")
            {
                _popupAddSnippet.Disabled = false;
                _popupReplay.Disabled = false;
            }
            else
            {
                _popupAddSnippet.Disabled = true;
                _popupReplay.Disabled = true;
            }

            _historyPopupMenu.Show(x, y);
            // The menu item handlers read the entry's text back from this Tag.
            _historyPopupMenu.Tag = tags;
        }

        private void CopyCommandToClipboard(object sender, EventArgs eventArgs)
        {
            List<object> tags = (List<object>) _historyPopupMenu.Tag;
            string text = tags[0].ToString();

            // Copies the raw entry text through the container's renderer.
            _container.Renderer.CopyToClipboard(text);
        }

        private void RepeatCommandFromIOStream(object sender, EventArgs e)
        {
            List<object> tags = (List<object>) _historyPopupMenu.Tag;
            string command = tags[0].ToString();

            // Replay puts the command back into the editor and does not execute it.
            _editorComponent.AppendContent(command);
        }

        private void AddSnippetFromIOStream(object sender, EventArgs eventArgs)
        {
            List<object> tags = (List<object>) _historyPopupMenu.Tag;
            string command = tags[0].ToString();

            // The command text is passed as both arguments, so the new snippet gets the same text
            // for each.
            _snippetTreePanel.AppendSnippet(command, command);
        }

        #endregion
    }
}
