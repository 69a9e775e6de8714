/*
 * Builds the script debugger view inside a panel. SetContext finds the editor, toolbar, source
 * explorer and the two tab groups declared in the layout, adds the Locals, Watch, Output,
 * Breakpoints, Call Stack and Console tabs, and wires the toolbar buttons and debugger engine
 * events. Control then runs from the engine back to the UI: a pause refreshes the call stack and
 * selects the reported frame, which loads its file into the read-only editor, highlights the line
 * and fills the locals and the console scope. A stop clears those views. Console input is
 * evaluated through the engine only while paused, and the results go to the Output tab. SetContext
 * must run before any handler fires, because the handlers use fields that are only assigned there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.HTMLRenderer.Toolbar;
using Melmedex.ACT.Core.UI.Panels;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Debugger;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interfaces.UserInterface.Components.ToolbarComponents;
using Melmedex.Core.Locale;
using Melmedex.Utilities;

namespace Melmedex.ACT.Core.UI.UIPanels.Debugger
{
    [UIComponent("debuggerComponent", false)]
    public class DebuggerUIPanel : PanelComponentRenderer
    {
        /// <summary>
        /// Toolbar component used to store all buttons
        /// </summary>
        private ToolbarComponentRenderer _toolbarComponent;

        /// <summary>
        /// Editor used to display sources
        /// </summary>
        private EditorComponentRenderer _editorComponent;

        /// <summary>
        /// Panel located on the left of the editor used to display the solution sources
        /// </summary>
        private SourceFileExplorerPanel _sourceFileExplorer;

        /// <summary>
        /// Panel located at the right of the editor used to show and manage watch expressions
        /// </summary>
        private WatchPanel _watchPanel; 

        /// <summary>
        /// Dialog box used to show errors
        /// </summary>
        private OkCancelDialog _dialogBox;

        /// <summary>
        /// Component containing multiple tabs showing Locals Variables and Output
        /// </summary>
        private TabsComponent _leftTabsComponent;

        /// <summary>
        /// Component containing multiple tabs showing Breakpoints, Callstack and Command Window
        /// </summary>
        private TabsComponent _rightTabsComponent;

        /// <summary>
        /// Panel located in the right Tab component containing breakpoints informations
        /// </summary>
        private BreakpointPanel _breakpointPanel;

        /// <summary>
        /// Panel located in the right tab component containing current callstack informations
        /// </summary>
        private CallStackPanel _callStackComponent;

        /// <summary>
        /// Console tab in the right tab group. It uses console key binding, takes its command
        /// history from the debugger script executor, and has its evaluation scope replaced each
        /// time a stack frame is selected.
        /// </summary>
        private EditorComponentRenderer _consoleComponent;
        /// <summary>
        /// Output tab. It receives program output from the engine, the input, output, return value
        /// and errors of console evaluations, and formatted exceptions.
        /// </summary>
        private IOStreamComponentRenderer _ioStreamComponent;
        /// <summary>
        /// Locals tab. It is refilled from the selected frame's scope on every pause or frame
        /// selection, and cleared when the debugger stops.
        /// </summary>
        private LocalPanel _localComponent;

        /// <summary>
        /// Used to manage the debugging behaviour
        /// </summary>
        private DebuggerEngine _debugger;

        /// <summary>
        /// Filled in SetContext with ToList, so it is a separate list that later changes to the
        /// context's extension sequence do not alter.
        /// </summary>
        private List<Extension> _extensions;

        /// <summary>
        /// Current source file shown on the editor
        /// </summary>
        private SourceFile _currentFile;

        /// <summary>
        /// Used to execute operation on the console (which trigger operation on watches)
        /// </summary>
        private PythonScriptExecutor _debuggerScriptExecutor; 

        /// <summary>
        /// Used to execute operation on the watches
        /// </summary>
        private PythonScriptExecutor _watchExecutor;

        /// <summary>
        /// Context passed to SetContext, kept for the lifetime of the panel.
        /// </summary>
        private ApplicationContext _context;

        /// <summary>
        /// Toolbar toggle: checking it attaches the engine and unchecking it detaches. Stop also
        /// unchecks it, so the label goes back to Attach.
        /// </summary>
        private IToolToggleButton _attachBtn;


        /// <summary>
        /// Only forwards to the base renderer. Child components are looked up and wired later, in
        /// SetContext.
        /// </summary>
        public DebuggerUIPanel(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition,
            XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
        }

        /// <summary>
        /// Load all components required to run the debugger
        /// </summary>
        /// <param name="context"></param>
        /// <param name="currentExtension"></param>
        public void SetContext(ApplicationContext context, Extension currentExtension = null)
        {
            _extensions = context.Extensions.ToList();
            _context = context;
            // Called before context.Debugger is read further down in this method.
            context.SetDebugger();

            //Get references of objects located in the xml file
            _editorComponent = GetComponent<EditorComponentRenderer>("Editor");
            // These names must match component names in the layout definition, or the lookups
            // below will not find the parts this panel relies on.
            _toolbarComponent = GetComponent<ToolbarComponentRenderer>("Toolbar");
            _sourceFileExplorer = GetComponent<SourceFileExplorerPanel>("Scripts");
            _leftTabsComponent = GetComponent<TabsComponent>("LeftTabs");
            _leftTabsComponent.SetButtonsAlignement(ComponentListAlignment.Bottom);

            _rightTabsComponent = GetComponent<TabsComponent>("RightTabs");
            _rightTabsComponent.SetButtonsAlignement(ComponentListAlignment.Top);

            //Add the locals tabs (left component)
            _localComponent = _leftTabsComponent.AddTab<LocalPanel>(Message.Format("Locals"), 0, true);

            //Add the watch tab (left component)
            _watchPanel = _leftTabsComponent.AddTab<WatchPanel>(Message.Format("Watch"), 0, true);

            //Add the Output tab (left componenet)
            _ioStreamComponent = _leftTabsComponent.AddTab<IOStreamComponentRenderer>(Message.Format("Output"), 0, true);

            //Add the Breakpoints tab
            _breakpointPanel = _rightTabsComponent.AddTab<BreakpointPanel>(Message.Format("Breakpoints"), 0, true);
            // The Breakpoints panel and the source explorer both route to the same handler, so
            // picking a breakpoint opens its file just like picking it in the explorer.
            _breakpointPanel.SourceFileSelected += OnSourceFileSelected;

            //Add the callstack tab
            _callStackComponent = _rightTabsComponent.AddTab<CallStackPanel>(Message.Format("Call Stack"), 0, true);
            _callStackComponent.StackFrameSelected += OnStackFrameSelected;

            //ADd the console tab
            _consoleComponent = _rightTabsComponent.AddTab<EditorComponentRenderer>(Message.Format("Console"), 0, true);
            // Console key binding is turned on here for the console tab and explicitly turned off
            // for the main source editor below.
            _consoleComponent.UseConsoleKeyBinding = true;


            // Setup some fields
            _editorComponent.ShowLineNumbers = true;
            _editorComponent.UseAutoResizing = false;
            _editorComponent.UseConsoleKeyBinding = false;
            _editorComponent.GutterClicked += ToggleBreakPoint;
            // The source editor starts read-only. Only DebuggerStopped makes it editable again.
            _editorComponent.SetReadOnly(true);

            // Create the script executor used by debugger
            var command_hist_dir = System.IO.Path.Combine(ApplicationConfiguration.DefaultConfiguration.UserDataDirectoryPath, "ACT", "preferences");
            // The history file is per context. For example, a context named Foo uses
            // CommandHistory_Foo_dbg.xml in the ACT preferences folder under the user data
            // directory.
            var command_hist_path = System.IO.Path.Combine(command_hist_dir, "CommandHistory_" + context.Name + "_dbg.xml");
            _debuggerScriptExecutor = context.Manager.CreatePythonScriptExecutor(true, command_hist_path);
            // A second executor, created like the console one but with an empty history path.
            _watchExecutor = context.Manager.CreatePythonScriptExecutor(true, "");

            //Set Command history of the console component
            _consoleComponent.HistoryCommands = _debuggerScriptExecutor.History;


            //Create attach/detach button
            _attachBtn = _toolbarComponent.AddToggleButton(Message.Format("Attach"));
            _attachBtn.ToggledOffLabel = Message.Format("Attach");
            _attachBtn.ToggledOnLabel = Message.Format("Detach");
            _attachBtn.ToolTip = Message.Format("Attach/Detach the debugger");
            _attachBtn.OnToggle += Attach;
            // The separator visually groups the attach toggle apart from the stepping buttons that
            // follow.
            _attachBtn.AddSeparator = true;

            //Add Toolbar buttons
            var continueButton = _toolbarComponent.AddButton("Continue");
            continueButton.Icon = "images/continue.png";
            continueButton.ToolTip = Message.Format("Continue script execution");
            continueButton.OnClick += Continue;

            var stepOverButton = _toolbarComponent.AddButton("Step Over");
            stepOverButton.Icon = "images/step-over.png";
            stepOverButton.ToolTip = Message.Format("Step over next function call");
            stepOverButton.OnClick += StepOver;

            var stepInButton = _toolbarComponent.AddButton("Step In");
            stepInButton.Icon = "images/step-into.png";
            stepInButton.ToolTip = Message.Format("Step into next function call");
            stepInButton.OnClick += StepIn;

            var stepOutButton = _toolbarComponent.AddButton("Step Out");
            stepOutButton.OnClick += StepOut;
            stepOutButton.Icon = "images/step-out.png";
            stepOutButton.ToolTip = Message.Format("Step out of current function");
            stepOutButton.AddSeparator = true;

            var clearBreakpointBtn = _toolbarComponent.AddButton("Clear Breakpoints");
            clearBreakpointBtn.Icon = "images/no-breakpoint.png";
            clearBreakpointBtn.ToolTip = Message.Format("Clear breakpoints");
            clearBreakpointBtn.OnClick += ClearBreakpointBtn_OnClick;
         
            
            // Unlike the buttons above, the caption is passed through Message.Format and no icon
            // is set.
            var clearWatchesBtn = _toolbarComponent.AddButton(Message.Format("Clear Watches"));
            clearWatchesBtn.ToolTip = Message.Format("Clear watches");
            clearWatchesBtn.OnClick += ClearWatchesBtn_OnClick;
          
            //Create dialog box
            _dialogBox = CreateOKCancelDialog("DialogBox", "Message", 400, -1);
            _dialogBox.SetOkButton(Message.Format("OK"));
            _dialogBox.SetCancelButton(Message.Format("Cancel"));
            _dialogBox.AutomaticClose = true;

            // The engine's events drive the UI. Pause selects a frame, Stop resets views, output
            // and exceptions go to the Output tab.
            _debugger = context.Debugger;
            _debugger.Paused += DebuggerPaused;
            _debugger.Stopped += DebuggerStopped;
            _debugger.OutputStreamReceived += OnOutputStreamReceived;
            _debugger.ExceptionThrown += OnExceptionThrown;

            //Affect SourceFileExplorer on Extension Files
            _sourceFileExplorer.SetSourceFile(_debugger.SourceFiles);
            // The explorer lists the engine's own SourceFiles collection, so a selection from it
            // is a file the engine knows about.
            _sourceFileExplorer.SourceFileSelected += OnSourceFileSelected;

            //Affect Watches for Debugger
            _watchPanel.SetWatches(_debugger.Watches);
            
            _consoleComponent.ExecutionCalled += OnExecutionCalled;

            // Tab sizing runs last because SetTabsSize only walks the tabs that exist at the time
            // of the call. A tab added after this would keep default button sizing.
            SetStyle();
            SetTabsSize(_leftTabsComponent);
            SetTabsSize(_rightTabsComponent);
        }

        private void OnStackFrameSelected(object sender, StackFrameSelectedEventArgs e)
        {
            StackFrame stackFrame = e.StackFrame;
            SelectStackFrame(stackFrame);
        }

        private void OnSourceFileSelected(object sender, SourceFileSelectedEventArgs eventArgs)
        {
            SelectFile(eventArgs.SourceFile);
        }

        private void SelectFile(SourceFile sourceFile)
        {
            // A null selection is ignored, and the editor keeps showing the previous file.
            if (sourceFile == null)
                return;

            _currentFile = sourceFile;
            // Replacing the content resets the editor, so breakpoint markers are reapplied from
            // the collection, filtered to this file.
            _editorComponent.Content = _currentFile.Content;

            var breakpoints = _debugger.BreakpointCollection.GetBreakpoints(_currentFile);
            _editorComponent.SetBreakpoints(breakpoints);

            // The line is highlighted only when the engine's current frame is in this file. For
            // example, if the program is paused in file A and the user opens file B from the
            // explorer, the highlight is cleared.
            if (_debugger.CurrentFrame != null && _debugger.CurrentFrame.SourceFile != null && _debugger.CurrentFrame.SourceFile.Equals(sourceFile))
            {
                _editorComponent.HighlightLine(_debugger.CurrentFrame.Line);
            }
            else
            {
                _editorComponent.ClearHighlight();
            }
        }

        private void SelectStackFrame(StackFrame stackFrame)
        {
            // A frame without a source file is skipped entirely: the engine frame, locals and
            // console scope all stay as they were.
            if (stackFrame.SourceFile == null)
                return;

            SelectFile(stackFrame.SourceFile);
            _sourceFileExplorer.Select(stackFrame.SourceFile);
            
            // SelectFile may have highlighted the engine's current line. This overrides it with
            // the chosen frame's line, which differs when a lower call stack frame is picked.
            _editorComponent.HighlightLine(stackFrame.Line);
            _debugger.SelectFrame(stackFrame);
            _localComponent.SetLocals(stackFrame.Scope.Locals);
            // Console expressions are then evaluated in the selected frame's scope rather than
            // only the top frame.
            _consoleComponent.Scope = stackFrame.Scope.InternalScope;
        }

        /// <summary>
        /// When the debugger is paused, all protected components become enabled (through UI components) and the UI
        /// reflects the actual position of the debugger.
        /// </summary>
        /// <param name="debugArgs"> Contains informations taken by the debugger</param>
        /// <param name="sender"></param>
        private void DebuggerPaused(object sender, StackFrameChangedEventArgs debugArgs)
        {
            var frame = debugArgs.StackFrame;
            
            // The call stack list is refreshed before the frame is selected, so the panel shows
            // the stack the frame belongs to.
            _callStackComponent.CallStack = _debugger.CallStack;

            SelectStackFrame(frame);

            // Watches can be edited only while paused. DebuggerStopped turns this off again.
            _watchPanel.IsEditable = true;
        }

        private void OnExceptionThrown(object sender, ExceptionThrownEventArgs e)
        {
            var exception = e.Exception;
            if (exception != null)
            {
                // The message is formatted with the scripting host's ExceptionOperations from the
                // debugger executor's engine. The same text goes to the Output tab and the dialog.
                var exceptionOperations = _debuggerScriptExecutor.Engine.GetService<Microsoft.Scripting.Hosting.ExceptionOperations>();
                var error = exceptionOperations.FormatException(exception.clsException);
                _ioStreamComponent.WriteError(error);
                _dialogBox.SetMessage(error);
                _dialogBox.Show();
            }
        }

        /// <summary>
        /// When the debugger stops, the UI returns in edit mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DebuggerStopped(object sender, EventArgs e)
        {
            // Resets every pause-time view: the editor becomes editable, and the call stack gets
            // an empty list rather than null. Locals, watches and the highlight are cleared, and
            // watch editing is disabled.
            _editorComponent.SetReadOnly(false);
            _callStackComponent.CallStack = new List<StackFrame>();
            _localComponent.Clear();
            _watchPanel.Clear();
            _editorComponent.ClearHighlight();
            _watchPanel.IsEditable = false;
        }

        /// <summary>
        /// Toggle breakpoints on the line subject
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToggleBreakPoint(object sender, IntegerChangedEventArgs e)
        {
            int line = e.Value;
            // The collection decides whether the line gains or loses a breakpoint in the current
            // file. The breakpoint list and the editor gutter are then refreshed from the
            // collection so both show its result.
            _debugger.BreakpointCollection.ToggleBreakPoint(new Breakpoint(line, _currentFile));
            _breakpointPanel.Breakpoints = _debugger.BreakpointCollection.All();
            
            var breakpoints = _debugger.BreakpointCollection.GetBreakpoints(_currentFile);
            _editorComponent.SetBreakpoints(breakpoints);
        }

        private void Attach(object sender, ToggleButtonClickedEventArgs e)
        {
            // The event's Checked state is the new toggle state, so checked means the user asked
            // to attach.
            if (e.Checked) _debugger.Attach();
            else _debugger.Detach(); 
        }
        
        private void StepOver(object sender, EventArgs e)
        {
            _debugger.StepOver();
        }
        private void StepIn(object sender, EventArgs e)
        {
            _debugger.StepIn();
        }
        
        private void Continue(object sender, EventArgs e)
        {
            _debugger.Continue();
        }
        
        private void StepOut(object sender, EventArgs e)
        {
            _debugger.StepOut();
        }
        
        /// <summary>
        /// Keeps the toggle in step with the engine after detaching, so the next click attaches
        /// again.
        /// </summary>
        private void Stop(object sender, EventArgs e)
        {
            _debugger.Detach();
            _attachBtn.IsChecked = false;
        }

        protected virtual void OnOutputStreamReceived(object sender, StreamReceivedEventArgs args)
        {
            _ioStreamComponent.WriteOutput(args.Data);
        }

        /// <summary>
        /// async void event handler. It returns to its caller at the await, and the output writes
        /// below run when the evaluation result completes.
        /// </summary>
        protected async void OnExecutionCalled(object sender, OnExecutionEventArgs e)
        {
            // Evaluation needs a paused frame. In any other state the request is refused with an
            // error in the Output tab.
            if (_debugger.State != DebugState.Paused)
            {
                _ioStreamComponent.WriteError("The expression cannot be evaluated while not debugging.");
                return;
            }

            // The evaluation uses the debugger executor, the same one whose history backs the
            // console.
            var evaluation = new Melmedex.ACT.Debugger.Evaluation(e.Expression, _debuggerScriptExecutor);

            // The engine receives the evaluation, and the result is read from
            // evaluation.ResultASync once it is available.
            _debugger.EvaluateExpression(evaluation);

            var result = await evaluation.ResultASync;

            //Update IOStreamer
            if (!string.IsNullOrWhiteSpace(result.Input))
            {
                _ioStreamComponent.WriteInput(result.Input);
            }
            if (!string.IsNullOrWhiteSpace(result.Output))
            {
                _ioStreamComponent.WriteOutput(result.Output);
            }

            // A non-null return value is formatted for display, so an expression like 1+1 shows
            // its value, not only printed output.
            if (result.ReturnValue != null)
                _ioStreamComponent.WriteOutput(PythonResultFormatter.Format(result.ReturnValue));

            if (result.Error != null)
            {
                _ioStreamComponent.WriteError(result.Error.Message);
            }

            // The expression may have assigned variables, so the console refreshes its scope
            // variables after every evaluation, even one that failed.
            _consoleComponent.UpdateScopeVariables();
        }

        private void ClearBreakpointBtn_OnClick(object sender, EventArgs e)
        {
            // Breakpoints are cleared in three places: the engine's collection, the breakpoint
            // panel and the editor gutter, so none of them shows stale markers.
            _debugger.BreakpointCollection.ClearAll();
            _breakpointPanel.Clear();
            _editorComponent.SetBreakpoints(new List<IBreakpoint>());
        }

        private void ClearWatchesBtn_OnClick(object sender, EventArgs e)
        {
            // Clears the engine's watch collection and the panel that shows it.
            _debugger.Watches.Clear();
            _watchPanel.Clear();
        }

        /// <summary>
        /// Sets up the tabs buttons size
        /// </summary>
        /// <param name="tabsComponent"></param>
        private void SetTabsSize(TabsComponent tabsComponent)
        {
            // Every current tab button gets the same height, font size and width limits, whichever
            // group it is in.
            foreach (var tab in tabsComponent.GetTabsNames())
            {
                var button = tabsComponent.GetButtonTab(tab);
                // Font size 13 for tab captions, with a fixed total height of 25px and no caption
                // wrapping.
                button.SetCaptionFontSize(13);
                button.TotalHeight = "25px";
                button.TotalWidth ="100%";
                button.FixSize = true;
                button.AllowTextBreak = false;
                button.WidthType = ComponentLengthType.FitToContent;        
                button.Width = 25;  //Defines window left padding
                button.MinWidth = 90; // Defines the min width given to Button depending on its size (may expand)
                button.MaxWidth = 200;
            }

        }

        /// <summary>
        /// Code use to css style. Will apply only on itself's component children
        /// </summary>
        private void SetStyle()
        {
            (Container as UIContainer).StartNewStyle("debuggerStyle");

            // Palette for the tab styling below. Primary is white, the grey shades serve the
            // active, normal and disabled tab buttons, and a pink accent is set inline for
            // activated list items.
            var primaryColor = new Style.ColorStyle(255, 255, 255);
            var secondaryColor = new Style.ColorStyle("#F5F5F5");
            var ternaryColor = new Style.ColorStyle("#e0e0e0");
            var blackColor = new Style.ColorStyle("#727272");
            var blackTransparentColor = new Style.ColorStyle("#212121");
            var secondaryDisabledColor = new Style.ColorStyle("#444444");


            // Nested style chain. Each AddFilter or AddFilterState narrows the selector, and its
            // PopFilter returns to the parent. Bookmark records a block of settings under a name
            // so ApplyBookmark can reuse it for the matching Used, All and Disabled button
            // filters. The tab buttons get the grey palette, and list items get padding, a bottom
            // border and hover and activated colours.
            HTMLRenderer.Style.StyleFactory.ClearInstance.AddFilter(
                        new Style.Filters(TabsComponent.FiltersAll, new Style.Filter("buttons", Style.Filter.Prefix.Class, Style.Filter.Hierarchy.Children))
                    )
                    .BackgroundColor(Style.ColorStyle.Transparent)
                    .Border(2, Style.BorderType.Solid, blackTransparentColor, HTMLRenderer.Style.StyleDirection.Top | HTMLRenderer.Style.StyleDirection.Bottom)

                    .AddFilter(ButtonComponentRenderer.FiltersBaseUsed)
                        .Bookmark("tabsUsedButtons")
                        .BackgroundColor(blackColor)
                        .Color(primaryColor)
                    .PopFilter()

                    .AddFilter(ButtonComponentRenderer.FiltersBase)
                        .Bookmark("tabsButtons")
                        .BackgroundColor(ternaryColor)
                        .Color(blackColor)
                    .PopFilter()

                    .AddFilter(ButtonComponentRenderer.FiltersBaseDisabled)
                        .Bookmark("tabsDisabledButtons")
                        .BackgroundColor(secondaryColor)
                        .Color(ternaryColor)
                    .PopFilter()

                    .AddFilter(ButtonComponentRenderer.FiltersUsed)
                        .ApplyBookmark("tabsUsedButtons")
                    .PopFilter()

                    .AddFilter(ButtonComponentRenderer.FiltersAll)
                        .ApplyBookmark("tabsButtons")
                    .PopFilter()

                    .AddFilter(ButtonComponentRenderer.FiltersDisabled)
                        .ApplyBookmark("tabsDisabledButtons")
                    .PopFilter()                               


                .PopFilter()

                //Tab content list
                .AddFilter("listComponent", Style.Filter.Prefix.Class, Style.Filter.Hierarchy.Children)
                    .Padding(5, HTMLRenderer.Style.CSSLengthUnit.Pixels, HTMLRenderer.Style.StyleDirection.Top | HTMLRenderer.Style.StyleDirection.Bottom)
                    .Padding(15, HTMLRenderer.Style.CSSLengthUnit.Pixels, HTMLRenderer.Style.StyleDirection.Left | HTMLRenderer.Style.StyleDirection.Right)
                    .Color(blackColor)
                    .Border(1, Style.BorderType.Solid, blackColor, HTMLRenderer.Style.StyleDirection.Bottom)
                    .FontSize(10, HTMLRenderer.Style.CSSLengthUnit.Points)
                    .Cursor(Style.CursorType.Pointer)
                    .BackgroundColor(primaryColor)
                        .AddFilterState("hover")
                            .BackgroundColor(new Style.ColorStyle("#F6F6F6"))
                        .PopFilter()

                        .AddFilter("activated", Style.Filter.Prefix.Class, Style.Filter.Hierarchy.Same)
                            .BackgroundColor(new Style.ColorStyle("#FF006E"))
                            .Color(primaryColor)
                            .AddFilterState("hover")
                                .Color(primaryColor)
                                .BackgroundColor(new Style.ColorStyle("#FF006E").Darker(0.2f))
                            .PopFilter()
                        .PopFilter()
                    .PopFilter()
                .PopFilter();

    

            (Container as UIContainer).EndStyle();
        }
    }
}
