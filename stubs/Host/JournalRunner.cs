// Stand-in of the host program's start (see README): loads the add-ins and runs journal lines
// (the format is described in Program.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Addins;
using Melmedex.UI.Workspaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Framework;
using Melmedex.Core.ServiceProviders;
using Melmedex.ParameterManager;
using Melmedex.ProjectSchematic;
using Melmedex.UI;
using Melmedex.UI.Standard;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;

namespace Melmedex.Host
{
    public partial class JournalRunner
    {
        /// <summary>What one journal line produced: its outputs by name and its main output.</summary>
        private sealed class LineResult
        {
            public readonly Dictionary<string, object> Outputs = new Dictionary<string, object>();
            public object Main;
        }

        private readonly TextWriter output;
        private readonly Dictionary<string, LineResult> kept = new Dictionary<string, LineResult>();
        private Melmedex.UI.Views.View activeView;

        /// <summary>The framework stand-in is the host's core assembly: a reference to it by its name (Melviren.Core, as a
        /// published workflow's script adds it) resolves to the stand-in.</summary>
        static JournalRunner()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) => new AssemblyName(args.Name).Name == "Melviren.Core" ? typeof(AddinBase).Assembly : null;
        }

        public JournalRunner(TextWriter output)
        {
            this.output = output;
            Session = new Session();
            Session.Current = Session;
        }

        public Session Session { get; private set; }

        /// <summary>Loads the host's own add-ins, then every add-in class of the part assemblies in the directory, referenced assemblies first.</summary>
        public void LoadAddins(string directory)
        {
            // The host loads its add-ins with its GUI up: interactively (a GUI add-in makes its UI event handlers then).
            bool interactive = UIManager.IsRunningInteractively;
            UIManager.IsRunningInteractively = true;
            Load(new ProjectSchematicAddin());
            Load(new ParameterManagerAddin());
            // The host's own File menu: open, save and save as.
            foreach (Type file in new[] { typeof(OpenProjectOperation), typeof(SaveProjectOperation), typeof(SaveProjectAsOperation) })
                if (!UIManager.Instance.Operations.Contains(file)) UIManager.Instance.Operations.Add(file);
            string framework = typeof(AddinBase).Assembly.GetName().Name;
            List<Assembly> parts = new List<Assembly>();
            foreach (string file in Directory.GetFiles(directory, "*.dll").OrderBy(f => f))
            {
                Assembly assembly;
                try
                {
                    // An assembly already loaded (as by a test runner's copy) is used, not loaded twice.
                    string name = AssemblyName.GetAssemblyName(file).Name;
                    assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name) ?? Assembly.LoadFrom(file);
                }
                catch (BadImageFormatException)
                {
                    continue;
                }
                if (assembly.GetReferencedAssemblies().Any(a => a.Name == framework)) parts.Add(assembly);
            }
            List<Assembly> ordered = new List<Assembly>();
            foreach (Assembly assembly in parts) AddInOrder(assembly, parts, ordered);
            foreach (Assembly assembly in ordered)
                foreach (Type type in LoadableTypes(assembly).Where(IsAddin).OrderBy(t => t.FullName))
                    Load(Construct(type));
            UIManager.IsRunningInteractively = interactive;
            // The window's workspace is made once the GUI is defined: the GUI add-ins add their views to it (an event of the
            // "Workspace" topic, which 018's add-in subscribes to).
            UIManager.Instance.EventManager.Publish(new StandardEvent { Name = "WorkspaceCreated", Topic = "Workspace" }.SetData("Workspace", Melmedex.UI.Workspaces.Workspace.Default));
            // The new project is loaded: its entities exist (in the containers the loaded add-ins made).
            FrameworkEvents.Instance.OnEntitiesCreated(new FrameworkEventArgs(Session.CommandManager.RootContext, new StandardEvent()
                .SetData("CommandContext", Session.CommandManager.RootContext).SetData("Container", Session.Project.GetContainers().FirstOrDefault())));
            // As an opened project is (ProjectReplaced2): the ACT add-in (088) sets itself up for it and reads the user's extensions.
            EventManager.FrameworkInstance.PublishAndWait(new StandardEvent { Topic = "Project", Name = "ProjectReplaced2" }.SetData("CommandContext", Session.CommandManager.RootContext));
            // The window opens its workspace once the add-ins are loaded.
            UIManager.Instance.EventManager.Publish(new WorkspaceCreatedEvent(Workspace.Default));
        }

        /// <summary>The add-in objects made in the process, by class, with the session they were made for.</summary>
        private static readonly Dictionary<Type, KeyValuePair<AddinBase, Session>> made = new Dictionary<Type, KeyValuePair<AddinBase, Session>>();

        /// <summary>
        /// A new object of the add-in class. The host makes each add-in once a process: an add-in that refuses a second
        /// object (031's) is, in a session started after another in the same process (as the tests start them), unloaded
        /// from the session it was made for and loaded again.
        /// </summary>
        private AddinBase Construct(Type type)
        {
            lock (made)
            {
                KeyValuePair<AddinBase, Session> earlier;
                try
                {
                    AddinBase addin = (AddinBase)Activator.CreateInstance(type);
                    made[type] = new KeyValuePair<AddinBase, Session>(addin, Session);
                    return addin;
                }
                catch (TargetInvocationException) when (made.TryGetValue(type, out earlier))
                {
                    earlier.Key.Unload(new AddinUnloadContext(earlier.Value));
                    made[type] = new KeyValuePair<AddinBase, Session>(earlier.Key, Session);
                    return earlier.Key;
                }
            }
        }

        private static void AddInOrder(Assembly assembly, List<Assembly> parts, List<Assembly> ordered)
        {
            if (ordered.Contains(assembly)) return;
            foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
            {
                Assembly dependency = parts.FirstOrDefault(p => p.GetName().Name == reference.Name);
                if (dependency != null) AddInOrder(dependency, parts, ordered);
            }
            ordered.Add(assembly);
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        private static bool IsAddin(Type type)
        {
            return typeof(AddinBase).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null;
        }

        private void Load(AddinBase addin)
        {
            string name = addin.GetType().FullName;
            try
            {
                AddinManager.LoadAddinObject(addin);
                IDefineGui gui = addin as IDefineGui;
                if (gui != null) gui.Load(new GuiDefineContext(UIManager.Instance));
                output.WriteLine("loaded add-in " + name);
            }
            catch (Exception e)
            {
                output.WriteLine("error loading add-in " + name + ": " + Describe(e));
            }
        }

        /// <summary>Runs the lines; returns the number of lines that failed.</summary>
        public int Run(IEnumerable<string> lines)
        {
            int number = 0, failed = 0;
            foreach (string line in lines)
            {
                number++;
                string text = line.Trim();
                if (text.Length == 0 || text.StartsWith("#")) continue;
                output.WriteLine("> " + text);
                try
                {
                    RunLine(text);
                }
                catch (Exception e)
                {
                    failed++;
                    output.WriteLine("error at line " + number + ": " + text);
                    output.WriteLine("  " + Describe(e));
                }
            }
            return failed;
        }

        /// <summary>
        /// Closes the host's window: asks the add-ins (ApplicationAboutToExit; a refusal, the exception of a busy editor or
        /// of one without its licence, is shown as the host shows it, and the start, its journal ended, goes on), tells them
        /// that the session ends, then ends the programs they started and left running and waits until they are gone. A
        /// session ends once.
        /// </summary>
        public void Exit()
        {
            if (exited) return;
            exited = true;
            StandardEvent aboutToExit = new StandardEvent { Topic = "Project", Name = "ApplicationAboutToExit" }
                .SetData(EventArgumentIds.CommandContext, Session.CommandManager.RootContext);
            try
            {
                UIManager.Instance.EventManager.Publish(aboutToExit);
                Session.FrameworkEvents.UIEvents.OnApplicationAboutToExit(new FrameworkEventArgs(Session.CommandManager.RootContext, aboutToExit));
            }
            catch (Exception e)
            {
                output.WriteLine("exit refused: " + Describe(e));
            }
            Session.FrameworkEvents.OnSessionExiting(new FrameworkEventArgs(Session.CommandManager.RootContext,
                new StandardEvent().SetData(EventArgumentIds.CommandContext, Session.CommandManager.RootContext)));
            // The project closes with the host: its data objects are disposed (017's models then leave the ACT
            // application context's extension events, which outlive the session).
            Project project = Session.Project;
            foreach (DataContainerReference container in project.GetContainers().ToList())
                foreach (Melmedex.Core.DataModel.DataReference reference in project.GetAllDataReferences(container))
                {
                    try
                    {
                        (project.GetDataObject(reference) as IDisposable)?.Dispose();
                    }
                    catch (Exception e)
                    {
                        output.WriteLine("error disposing " + reference + ": " + Describe(e));
                    }
                }
            Singleton<ProcessMonitor>.Instance.KillAll();
        }

        private bool exited;

        /// <summary>The host closes: its add-ins are unloaded, the last loaded first.</summary>
        public void UnloadAddins()
        {
            foreach (AddinBase addin in Enumerable.Reverse(Session.Addins.ToList()))
            {
                try
                {
                    AddinManager.UnloadAddinObject(addin);
                }
                catch (Exception e)
                {
                    output.WriteLine("error unloading add-in " + addin.GetType().FullName + ": " + Describe(e));
                }
            }
        }

        private static string Describe(Exception e)
        {
            while ((e is TargetInvocationException || e is CommandFailedException) && e.InnerException != null) e = e.InnerException;
            return e.GetType().Name + ": " + e.Message;
        }

        private void RunLine(string text)
        {
            List<string> tokens = Tokenize(text);
            string keep = null;
            int arrow = tokens.IndexOf("->");
            if (arrow >= 0)
            {
                if (arrow != tokens.Count - 2) throw new FormatException("'->' must be followed by one name at the end of the line.");
                keep = tokens[arrow + 1];
                tokens.RemoveRange(arrow, 2);
            }
            LineResult result = tokens[0] == "gui" ? RunGuiOperation(tokens) : tokens[0] == "select" ? RunSelection(tokens) : tokens[0] == "edit" ? RunEdit(tokens) : tokens[0] == "drag" ? RunDrag(tokens) : RunCommand(tokens);
            if (keep != null) kept[keep] = result;
        }

        /// <summary>
        /// The command of that name; a bare name several add-ins share (Edit, Exit) is the one
        /// journaled as a method of the type of the container the line gives it.
        /// </summary>
        private Type FindCommandType(string name, List<string> tokens)
        {
            try
            {
                return Session.CommandManager.FindCommandType(name);
            }
            catch (AmbiguousMatchException)
            {
                ArgumentDictionary containers = new ArgumentDictionary();
                foreach (KeyValuePair<string, string> pair in tokens.Skip(1).Select(SplitArgument).Where(p => p.Value.StartsWith("$")))
                {
                    object value = Convert(pair.Value, typeof(object));
                    if (value is DataContainerReference) containers[pair.Key] = value;
                }
                return Session.CommandManager.FindCommandType(name, containers, null);
            }
        }

        private LineResult RunCommand(List<string> tokens)
        {
            string name = tokens[0];
            Type type = FindCommandType(name, tokens);
            Dictionary<string, MemberInfo> parameters = new Dictionary<string, MemberInfo>();
            foreach (MemberInfo member in CommandManager.GetParameters(type))
            {
                ParameterAttribute attribute = (ParameterAttribute)Attribute.GetCustomAttribute(member, typeof(ParameterAttribute));
                parameters[attribute.Name ?? member.Name] = member;
                if (!string.IsNullOrEmpty(attribute.DeprecatedAlias)) parameters[attribute.DeprecatedAlias] = member;
            }
            ArgumentDictionary arguments = new ArgumentDictionary();
            string value = null;
            foreach (string token in tokens.Skip(1))
            {
                KeyValuePair<string, string> pair = SplitArgument(token);
                MemberInfo member;
                if (!parameters.TryGetValue(pair.Key, out member)) throw new ArgumentException(name + " has no parameter '" + pair.Key + "'.");
                arguments[pair.Key] = Convert(pair.Value, MemberType(member));
                // A value assigned to an entity's property is of that property's type, as the host's scripting
                // converts what a script assigns (a text names an enum's member, a number a double's value).
                if (type == typeof(Melmedex.Core.Commands.Standard.SetEntityPropertyCommand) && pair.Key == "Value") value = pair.Value;
            }
            if (value != null) arguments["Value"] = PropertyValue(value, (Melmedex.Core.DataModel.DataReference)arguments["Entity"], (string)arguments["PropertyName"]);
            LineResult result = new LineResult();
            IOutput returnValue = null;
            foreach (MemberInfo member in parameters.Values.Distinct())
            {
                Type memberType = MemberType(member);
                if (!memberType.IsGenericType || memberType.GetGenericTypeDefinition() != typeof(Output<>)) continue;
                IOutput holder = (IOutput)arguments.Where(a => parameters[a.Key] == member).Select(a => a.Value).FirstOrDefault();
                if (holder == null)
                {
                    holder = (IOutput)Activator.CreateInstance(memberType);
                    arguments[member.Name] = holder;
                }
                result.Outputs[member.Name] = holder;
                if (((ParameterAttribute)Attribute.GetCustomAttribute(member, typeof(ParameterAttribute))).IsReturnValue) returnValue = holder;
            }
            // A command run while an add-in's workpage is open runs in the host's interactive session that shows it (the
            // GUI's add-ins hear its events in their workspaces), as a script run in the host's GUI does.
            bool interactive = UIManager.IsRunningInteractively;
            UIManager.IsRunningInteractively = interactive || Workspace.Default.Layout != "Schematic";
            try { Session.CommandManager.RootContext.InvokeAsync(name, arguments).Wait(); }
            finally { UIManager.IsRunningInteractively = interactive; }
            if (returnValue == null && result.Outputs.Count == 1) returnValue = (IOutput)result.Outputs.Values.Single();
            if (returnValue != null) result.Main = returnValue.Value;
            foreach (KeyValuePair<string, object> pair in result.Outputs.ToList())
            {
                IOutput holder = (IOutput)pair.Value;
                result.Outputs[pair.Key] = holder.Value;
                if (holder.IsSet) output.WriteLine("  " + pair.Key + " = " + Format(holder.Value));
            }
            return result;
        }

        private LineResult RunGuiOperation(List<string> tokens)
        {
            if (tokens.Count < 2) throw new FormatException("gui needs the name of an operation.");
            UIManager manager = UIManager.Instance;
            Melmedex.UI.Views.View schematic = manager.View, view = schematic;
            schematic.Selected.Clear();
            // The schematic shows in the host's window: its control, not focused while a menu of another view is used.
            if (schematic.Control == null) schematic.Control = new Control();
            DialogAnswers.Clear();
            foreach (string token in tokens.Skip(2))
            {
                KeyValuePair<string, string> pair = SplitArgument(token);
                switch (pair.Key)
                {
                    case "select":
                        Select(view, Convert(pair.Value, typeof(object)));
                        break;
                    case "view":
                        view = Melmedex.UI.Workspaces.Workspace.Default.GetView(Unquote(pair.Value), true);
                        if (view == null) throw new ArgumentException("The workspace has no view '" + pair.Value + "'.");
                        view.Selected.Clear();
                        // The properties view shows the properties of the cell selected in the schematic.
                        if (view is Melmedex.UI.Views.PropertyView) ((Melmedex.UI.Views.PropertyView)view).ShowPropertiesOf(schematic);
                        break;
                    case "file":
                    case "answer":
                        DialogAnswers.Add(Unquote(pair.Value));
                        break;
                    default:
                        throw new ArgumentException("A gui line takes select=, view=, file= and answer=, not '" + pair.Key + "'.");
                }
            }
            // The operation runs in the view its menu was opened in: opening the menu there makes that view the active one.
            manager.View = view;
            if (view != activeView)
            {
                FrameworkEvents.Instance.UIEvents.OnActiveViewChanged(new FrameworkEventArgs(Session.CommandManager.RootContext, new ActiveViewChangedEvent(activeView, view)));
                activeView = view;
            }
            // The host's menus are used by someone at the screen: the main window is there where a display is.
            FrameWindow frame = manager.MainWindow;
            if (frame.Window == null && HasDisplay) frame.Window = new HostWindow { Text = "Host" };
            bool interactive = UIManager.IsRunningInteractively;
            UIManager.IsRunningInteractively = true;
            // The view the line names is the workspace's active view while its menu shows and its item runs, as the view
            // a user right-clicks is.
            if (view != schematic) Workspace.Default.Focus(view);
            try
            {
                // In the toolbox, the entry of that text is double-clicked.
                Melmedex.UI.Views.ToolboxView toolbox = view as Melmedex.UI.Views.ToolboxView;
                // The selection's menu shows: an entry an add-in adds to it while it shows runs as it is.
                bool clicked = toolbox != null && toolbox.DoubleClickEntry(Unquote(tokens[1]));
                ContextMenuManager.Entity entry = clicked ? null : manager.ShowContextMenu(view).Entities.FirstOrDefault(e => e.Operation != null && e.Name == Unquote(tokens[1]));
                // Else a button of that text on a toolbar of the main window is clicked.
                Control button = clicked || entry != null ? null : manager.ToolbarManager.ToolBars.SelectMany(t => t.Controls).FirstOrDefault(c => c is Button && c.Text == Unquote(tokens[1]));
                if (entry != null) manager.InvokeOperation(entry.Operation);
                else if (button != null) button.PerformClick();
                else if (!clicked)
                {
                    // Found once the selection is set: of several operations of that name, the one the selection's menu shows.
                    Type operation = manager.FindOperation(Unquote(tokens[1]));
                    if (!manager.CanInvoke(operation)) throw new InvalidOperationException("The operation '" + tokens[1] + "' is not available for this selection.");
                    manager.InvokeOperation(operation);
                }
            }
            finally
            {
                if (view != schematic) Workspace.Default.Focus(null);
                manager.View = schematic;
                UIManager.IsRunningInteractively = interactive;
                // The line's answers go with it: one its operation did not take answers no later dialog.
                DialogAnswers.Clear();
            }
            output.WriteLine("  done");
            return new LineResult();
        }

        /// <summary>
        /// A click in a view, as the user selects there: view= names the view (else the schematic), each select= adds
        /// to its selection, and the add-ins hear that the selection changed.
        /// </summary>
        private LineResult RunSelection(List<string> tokens)
        {
            Melmedex.UI.Views.View view = UIManager.Instance.View;
            view.Selected.Clear();
            foreach (KeyValuePair<string, string> pair in tokens.Skip(1).Select(SplitArgument))
            {
                if (pair.Key == "view")
                {
                    view = Workspace.Default.GetView(Unquote(pair.Value), true);
                    if (view == null) throw new ArgumentException("The workspace has no view '" + pair.Value + "'.");
                    view.Selected.Clear();
                }
                else if (pair.Key == "select") Select(view, Convert(pair.Value, typeof(object)));
                // A click on the n-th point (from 0) of the chart the view shows, on what select= named there: the chart's
                // controller hears it as the host's chart tells it, with the point's place (a curve's x and y there).
                else if (pair.Key == "point")
                {
                    var picked = view.Selected.OfType<Melmedex.Core.DataModel.DataReference>().LastOrDefault();
                    var curve = picked == null ? null : Session.Project.TryBind<Melmedex.Graphics.Data.VariableXY>(picked);
                    var place = curve == null ? null : new Melmedex.Graphics.Controller.PositionQualifier(new[] { curve.XVariable, curve.YVariable }
                        .Select(v => System.Convert.ToDouble(((System.Collections.IList)Session.Project.GetProperty(v, "VariableData"))[int.Parse(pair.Value)])).ToArray());
                    ((Melmedex.UI.Views.ChartView)view).Model.Controller(Session.CommandManager.RootContext).OnContextChange(picked, new Melmedex.Graphics.Controller.DataPointQualifier(uint.Parse(pair.Value), place));
                }
                else throw new ArgumentException("A select line takes view= and select=, not '" + pair.Key + "'.");
            }
            bool interactive = UIManager.IsRunningInteractively;
            UIManager.IsRunningInteractively = true;
            try
            {
                UISelectionEvent selection = new UISelectionEvent(view, UISelectionChange.Replace);
                // The GUI add-ins that follow the selection on the GUI's event manager (018's and 046's schematic
                // mediators) hear it there too, as it hears the session's.
                EventManager.FrameworkInstance.PublishAndWait(selection);
                // The add-ins that follow the selection through the framework's UI events (012, 064) hear it there.
                FrameworkEvents.Instance.UIEvents.OnSelectionChanged(new FrameworkEventArgs(Session.CommandManager.RootContext, selection));
            }
            finally
            {
                UIManager.IsRunningInteractively = interactive;
            }
            output.WriteLine("  selected " + view.Selected.Count);
            return new LineResult();
        }

        /// <summary>
        /// Text typed into a cell of a table view, as the user edits it: view= names the view, row= the row's label,
        /// column= the column's number (from 0), value= the text; the view hands it to its table model.
        /// </summary>
        private LineResult RunEdit(List<string> tokens)
        {
            Dictionary<string, string> arguments = tokens.Skip(1).Select(SplitArgument).ToDictionary(p => p.Key, p => Unquote(p.Value));
            Melmedex.UI.Views.TableView table = Workspace.Default.GetView(arguments["view"], true) as Melmedex.UI.Views.TableView;
            // The table the view shows (a model set as the view's model, as 018's property view is given its table).
            Melmedex.UI.Views.TableModel model = table == null ? null : table.Model as Melmedex.UI.Views.TableModel;
            if (model == null) throw new ArgumentException("The workspace has no table view '" + arguments["view"] + "'.");
            // A row as the user reads it: its label, or where it shows none, the text of its first cell.
            var first = model.GetColumns().FirstOrDefault();
            Func<Melmedex.Utilities.Table.Row, string> text = r => !string.IsNullOrEmpty(r.Label) || first == null ? r.Label : model.GetCellData(r, first)?.Value as string;
            var row = model.GetRows().FirstOrDefault(r => text(r) == arguments["row"]);
            var column = model.GetColumns().FirstOrDefault(c => c.Index == int.Parse(arguments["column"]));
            if (row == null || column == null) throw new ArgumentException("The view '" + arguments["view"] + "' has no such cell (rows: " + string.Join(", ", model.GetRows().Select(text)) + "; " + model.GetColumns().Count + " columns).");
            if (!model.SetCellValue(row, column, arguments["value"])) throw new InvalidOperationException("The cell takes no edit.");
            output.WriteLine("  set");
            return new LineResult();
        }

        /// <summary>In a view showing a tree, a text selects the object of the node of that text; in a table the object of
        /// the cell of that text; in the toolbox the entry of that text; in a diagram the block's cell of that text (a text
        /// no block shows is refused); else the value itself.</summary>
        private static object SelectedIn(Melmedex.UI.Views.View view, object value)
        {
            Melmedex.UI.Views.ToolboxView toolbox = view as Melmedex.UI.Views.ToolboxView;
            if (value is string && toolbox != null) return toolbox.Entries.FirstOrDefault(e => e.Text == (string)value) ?? value;
            Diagram diagram = view.ChildControls.OfType<Diagram>().FirstOrDefault();
            if (value is string && diagram != null)
                return diagram.Blocks.OfType<DiagramGridBlock>().SelectMany(b => b.Cells).OfType<DiagramGridBlockTextCell>().FirstOrDefault(c => c.Text == (string)value)
                    ?? throw new ArgumentException("The diagram shows no block '" + value + "'.");
            Melmedex.UI.Views.TableView table = view as Melmedex.UI.Views.TableView;
            Melmedex.UI.Views.TreeTableAdapter adapter = table == null ? null : table.TableModel as Melmedex.UI.Views.TreeTableAdapter;
            Melmedex.UI.Views.TreeTableModel treeTable = table == null ? null : table.TableModel as Melmedex.UI.Views.TreeTableModel;
            if (value is string && table != null && table.TableModel == null)
            {
                // A table shown in the view's grid (the properties of a cell): the grid cell showing that text.
                for (int row = 0; row < table.GridView.RowCount; row++)
                    for (int column = 0; column < table.GridView.ColumnCount; column++)
                        if (table.GridView.Cells[row, column] != null && table.GridView.Cells[row, column].Text == (string)value)
                            return new Melmedex.UI.Views.TableModel.Coordinate { View = table, Row = row, Column = column, ViewRowIndex = row, ViewColumnIndex = column };
            }
            if (value is string && table != null && table.TableModel != null && adapter == null && treeTable == null)
            {
                // A table: the tag of the cell showing that text (a click on it selects its row's object).
                Melmedex.UI.Views.TableModel model = table.TableModel;
                foreach (var row in model.GetRows())
                    foreach (var column in model.GetColumns())
                    {
                        Melmedex.UI.Views.TableCellInfo cell = model.GetCellData(row, column);
                        if (cell != null && cell.Tag != null && cell.Value as string == (string)value)
                            return new TableCellSelection
                            {
                                Tag = cell.Tag,
                                // The cell's place (the view shows the columns' header row above the model's rows) and its tag.
                                Coordinate = new Melmedex.UI.Views.TableModel.Coordinate
                                {
                                    View = table, Row = row.Index, Column = column.Index, ViewRowIndex = row.Index + 1, ViewColumnIndex = column.Index,
                                    Widget = new Melmedex.UI.Toolkit.WidgetBase { Tag = cell.Tag }
                                }
                            };
                    }
            }
            if (!(value is string) || ((adapter == null || adapter.TreeModel == null) && treeTable == null)) return value;
            Melmedex.UI.Views.TreeModel tree = adapter != null ? adapter.TreeModel : treeTable;
            // A model may give the rows of a level above again as a row's children (made anew: rows are known by their texts
            // and tags): the levels seen on the way down are kept, and such children are not searched again.
            Func<IEnumerable<Melmedex.UI.Views.TreeNodeInfo>, string> level = rows => string.Join("\n", rows.Select(r => r.DisplayText + "\t" + r.Tag));
            List<Melmedex.UI.Views.TreeNodeInfo> roots = (adapter != null ? tree.GetRoots(adapter.TreeContext) : treeTable.Nodes).ToList();
            HashSet<string> top = new HashSet<string> { level(roots) };
            Queue<KeyValuePair<Melmedex.UI.Views.TreeNodeInfo, HashSet<string>>> nodes = new Queue<KeyValuePair<Melmedex.UI.Views.TreeNodeInfo, HashSet<string>>>(
                roots.Select(r => new KeyValuePair<Melmedex.UI.Views.TreeNodeInfo, HashSet<string>>(r, top)));
            while (nodes.Count > 0)
            {
                KeyValuePair<Melmedex.UI.Views.TreeNodeInfo, HashSet<string>> node = nodes.Dequeue();
                if (node.Key.DisplayText == (string)value) return node.Key.Tag;
                List<Melmedex.UI.Views.TreeNodeInfo> children;
                if (treeTable == null) children = tree.GetChildren(node.Key).ToList();
                else
                {
                    // A tree table lists a row's children as the tree does when the row is expanded: its Nodes, the row its Parent.
                    treeTable.Parent = node.Key;
                    children = treeTable.Nodes.ToList();
                    treeTable.Parent = null;
                }
                HashSet<string> seen = new HashSet<string>(node.Value);
                if (seen.Add(level(children)))
                    foreach (Melmedex.UI.Views.TreeNodeInfo child in children) nodes.Enqueue(new KeyValuePair<Melmedex.UI.Views.TreeNodeInfo, HashSet<string>>(child, seen));
            }
            return value;
        }

        /// <summary>A click on a table's cell selects the cell's tag (its row's object) and the cell's coordinate.</summary>
        private sealed class TableCellSelection
        {
            public object Tag;
            public Melmedex.UI.Views.TableModel.Coordinate Coordinate;
        }

        /// <summary>Adds what a select= selects in the view (see SelectedIn).</summary>
        private static void Select(Melmedex.UI.Views.View view, object value)
        {
            object selected = SelectedIn(view, value);
            TableCellSelection cell = selected as TableCellSelection;
            // A click on a block's cell selects it in its block.
            DiagramGridBlockCell block = selected as DiagramGridBlockCell;
            if (block != null) block.Block.SelectCells(block);
            if (cell == null) view.Selected.Add(selected);
            else
            {
                view.Selected.Add(cell.Tag);
                view.Selected.Add(cell.Coordinate);
            }
        }

        /// <summary>Whether windows can be opened (on Unix: an X display is set).</summary>
        private static bool HasDisplay
        {
            get { return Environment.OSVersion.Platform != PlatformID.Unix || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")); }
        }

        /// <summary>A value of an entity's property's type (object where the entity's class has no member of that name); a
        /// quantity is "0.25 [s]" or a number in the unit of the property's quantity (as is where its spec names none), as
        /// the host's scripting reads one.</summary>
        private object PropertyValue(string raw, Melmedex.Core.DataModel.DataReference entity, string property)
        {
            Melmedex.Core.DataModel.DataObjects.DataObject data = Session.Project.GetDataObject(entity);
            MemberInfo member = Melmedex.Core.DataSpecs.TypeSpec.GetSpecMembers(data.GetType()).FirstOrDefault(m => m.Name == property);
            Type type = member == null ? typeof(object) : MemberType(member);
            if (type != typeof(Melmedex.Core.Units.Quantity) || raw.StartsWith("$")) return Convert(raw, type);
            var quantity = new Melmedex.Core.Units.Quantity(Unquote(raw));
            var spec = (Melmedex.Core.DataSpecs.SpecAttribute)Attribute.GetCustomAttribute(member, typeof(Melmedex.Core.DataSpecs.SpecAttribute));
            return quantity.HasUnit || spec == null || string.IsNullOrEmpty(spec.QuantityName) ? quantity : new Melmedex.Core.Units.Quantity(quantity.Value, Melmedex.Core.Units.UnitsManager.GetUserUnitForQuantity(spec.QuantityName));
        }

        private static Type MemberType(MemberInfo member)
        {
            return member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
        }

        private static KeyValuePair<string, string> SplitArgument(string token)
        {
            int equals = token.IndexOf('=');
            if (equals <= 0) throw new FormatException("Arguments are Name=Value, not '" + token + "'.");
            return new KeyValuePair<string, string>(token.Substring(0, equals), token.Substring(equals + 1));
        }

        /// <summary>Splits at blanks outside quotes, braces and brackets.</summary>
        private static List<string> Tokenize(string text)
        {
            List<string> tokens = new List<string>();
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            int depth = 0;
            foreach (char c in text)
            {
                if (c == '"') quoted = !quoted;
                else if (!quoted && (c == '{' || c == '[')) depth++;
                else if (!quoted && (c == '}' || c == ']')) depth--;
                if (char.IsWhiteSpace(c) && !quoted && depth == 0)
                {
                    if (current.Length > 0) tokens.Add(current.ToString());
                    current.Clear();
                }
                else current.Append(c);
            }
            if (quoted || depth != 0) throw new FormatException("Unclosed quote, brace or bracket.");
            if (current.Length > 0) tokens.Add(current.ToString());
            return tokens;
        }

        /// <summary>Splits a dictionary's or list's body at commas outside quotes, braces and brackets.</summary>
        private static IEnumerable<string> SplitEntries(string body)
        {
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            int depth = 0;
            foreach (char c in body)
            {
                if (c == '"') quoted = !quoted;
                else if (!quoted && (c == '{' || c == '[')) depth++;
                else if (!quoted && (c == '}' || c == ']')) depth--;
                if (c == ',' && !quoted && depth == 0)
                {
                    yield return current.ToString().Trim();
                    current.Clear();
                }
                else current.Append(c);
            }
            if (current.ToString().Trim().Length > 0) yield return current.ToString().Trim();
        }

        private static bool IsQuoted(string raw) { return raw.Length >= 2 && raw[0] == '"' && raw[raw.Length - 1] == '"'; }

        private static string Unquote(string raw) { return IsQuoted(raw) ? raw.Substring(1, raw.Length - 2) : raw; }

        private object Convert(string raw, Type target)
        {
            if (raw.StartsWith("$"))
            {
                object value = Resolve(raw);
                // A container kept before the project was opened again is the opened project's container of that name.
                if (value is DataContainerReference) value = Session.Project.GetContainers().FirstOrDefault(c => c.Equals(value)) ?? value;
                if (value == null || target.IsInstanceOfType(value)) return value;
                // A kept list given whole to a list parameter: its items, as [$list[0], $list[1], ...] gives them.
                if (value is IEnumerable && !(value is string) && target != typeof(string) && typeof(IEnumerable).IsAssignableFrom(target))
                    return Convert("[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select((item, i) => raw + "[" + i + "]")) + "]", target);
                // One kept value given to a list parameter of its kind: a list of one, as [$value] gives it.
                if (target.GetInterfaces().Concat(new[] { target }).Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>) && i.GetGenericArguments()[0].IsInstanceOfType(value)))
                    return Convert("[" + raw + "]", target);
                return TypeDescriptor.GetConverter(target).ConvertFromInvariantString(Format(value));
            }
            // A dictionary or list where the slot takes any value: one of texts to values, a list of values.
            if (target == typeof(object) && (raw.StartsWith("{") || raw.StartsWith("[") && raw.EndsWith("]"))) target = raw.StartsWith("{") ? typeof(Dictionary<string, object>) : typeof(List<object>);
            if (raw.StartsWith("{"))
            {
                Type dictionary = target.GetInterfaces().Concat(new[] { target }).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>));
                if (dictionary == null || !raw.EndsWith("}")) throw new FormatException(raw + " is not a value of " + target.Name + ".");
                Type[] kinds = dictionary.GetGenericArguments();
                IDictionary entries = (IDictionary)Activator.CreateInstance(target.IsInterface ? typeof(Dictionary<,>).MakeGenericType(kinds) : target);
                foreach (string entry in SplitEntries(raw.Substring(1, raw.Length - 2)))
                {
                    int colon = entry.IndexOf(':');
                    if (colon <= 0) throw new FormatException("Dictionary entries are Key: Value, not '" + entry + "'.");
                    entries[Convert(entry.Substring(0, colon).Trim(), kinds[0])] = Convert(entry.Substring(colon + 1).Trim(), kinds[1]);
                }
                return entries;
            }
            if (raw.StartsWith("[") && raw.EndsWith("]"))
            {
                Type sequence = target.GetInterfaces().Concat(new[] { target }).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
                if (sequence == null || target == typeof(string)) throw new FormatException(raw + " is not a value of " + target.Name + ".");
                Type kind = sequence.GetGenericArguments()[0];
                // A list of the parameter's own type where it is one (a DataReferenceSet), else a List.
                IList items = (IList)Activator.CreateInstance(typeof(IList).IsAssignableFrom(target) && target.GetConstructor(Type.EmptyTypes) != null ? target : typeof(List<>).MakeGenericType(kind));
                foreach (string entry in SplitEntries(raw.Substring(1, raw.Length - 2))) items.Add(Convert(entry, kind));
                return items;
            }
            string text = Unquote(raw);
            if (target == typeof(string)) return text;
            // A container by its name (as printed): the project's, as a later start's journal finds an opened project's.
            if (target == typeof(DataContainerReference)) return Session.Project.GetContainers().First(c => c.Name == text);
            if (target == typeof(object)) return IsQuoted(raw) ? text : Loose(text);
            if (target.IsEnum) return Enum.Parse(target, text, true);
            return TypeDescriptor.GetConverter(target).ConvertFromInvariantString(text);
        }

        /// <summary>A value with no declared type: an enum member of the framework or a part (EnumType.Member), a number, a boolean or text.</summary>
        private static object Loose(string text)
        {
            int dot = text.LastIndexOf('.');
            if (dot > 0)
            {
                string typeName = text.Substring(0, dot);
                Assembly framework = typeof(AddinBase).Assembly;
                List<Type> enums = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a == framework || a.GetReferencedAssemblies().Any(r => r.Name == framework.GetName().Name))
                    .SelectMany(LoadableTypes).Where(t => t.IsEnum && (t.FullName == typeName || t.Name == typeName)).ToList();
                if (enums.Count > 1 && enums.Count(t => t.Assembly == framework) == 1) enums = enums.Where(t => t.Assembly == framework).ToList();
                if (enums.Count > 1) throw new AmbiguousMatchException("Several enums are named " + typeName + "; write the full name.");
                if (enums.Count == 1) return Enum.Parse(enums[0], text.Substring(dot + 1), true);
            }
            int number;
            double real;
            bool flag;
            if (int.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out number)) return number;
            if (double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out real)) return real;
            if (bool.TryParse(text, out flag)) return flag;
            return text;
        }

        /// <summary>$name is the kept line's main output, $name.Output one of its outputs; $name[1] the second item of it.</summary>
        private object Resolve(string raw)
        {
            if (raw.EndsWith("]") && raw.Contains("["))
                return ((IEnumerable)Resolve(raw.Substring(0, raw.LastIndexOf('[')))).Cast<object>().ElementAt(int.Parse(raw.Substring(raw.LastIndexOf('[') + 1).TrimEnd(']')));
            string[] parts = raw.Substring(1).Split(new[] { '.' }, 2);
            LineResult result;
            if (!kept.TryGetValue(parts[0], out result)) throw new KeyNotFoundException("Nothing is kept as $" + parts[0] + ".");
            if (parts.Length == 1)
            {
                if (result.Outputs.Count > 1 && result.Main == null) throw new ArgumentException("$" + parts[0] + " has several outputs; name one ($" + parts[0] + ".Output).");
                return result.Main;
            }
            object value;
            if (!result.Outputs.TryGetValue(parts[1], out value)) throw new KeyNotFoundException("$" + parts[0] + " has no output " + parts[1] + ".");
            return value;
        }

        /// <summary>How the start prints a value.</summary>
        public static string Format(object value)
        {
            if (value == null) return "null";
            if (value is string) return (string)value;
            IDictionary dictionary = value as IDictionary;
            if (dictionary != null)
                return "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(k => Format(k) + ": " + Format(dictionary[k]))) + "}";
            IEnumerable items = value as IEnumerable;
            if (items != null) return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
            return value.ToString();
        }
    }
}
