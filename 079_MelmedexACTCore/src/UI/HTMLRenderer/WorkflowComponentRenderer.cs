/*
 * Renders a workflow diagram whose state lives in a WorkflowWebObject held in _data, with lists of
 * tasks and links and dictionaries of task and link styles. InternalCreateData wires browser
 * callbacks for clicks, popup menus, hover and drag. Each handler reads positional arguments,
 * resolves the named task, and then either raises a .NET event or updates stored coordinates.
 * SetWorkflow turns a workflow model into that data: it registers two styles, lays tasks out by a
 * depth-first walk from the start tasks, then copies the model's links. The other public methods
 * edit tasks, links and styles by name, and the geometry helpers combine a task's position with
 * its style's size, all reading _data as a WorkflowWebObject.
 */
using Melmedex.ACT.Core.Math;
using Melmedex.ACT.Core.Workflow;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("workflowComponent", true)]
    public class WorkflowComponentRenderer : ComponentRenderer, IWorkflowComponent
    {
        /// <summary>
        /// Model stored by SetWorkflow. While it is null, Click and popup tags fall back to the
        /// TaskWebObject found by name, and UpdateData depends on it being set.
        /// </summary>
        protected Workflow.Workflow _workflow;
        public WorkflowComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component): base(container, parent, layoutDefinition, definition, component) 
        {
            // No task counts as hovered until a MouseEnter callback arrives.
            this.HoveredTask = null;
        }

        /// <summary>
        /// Builds the component data plus one CallbackWebObject per client event, each bound to
        /// _container and subscribed to its handler here, so the handlers below run only through
        /// these objects.
        /// </summary>
        protected override DataWebObject InternalCreateData()
        {
            WorkflowWebObject result = new WorkflowWebObject(_componentWebObject.Name);
            result.ShowPopupMenu = new CallbackWebObject("ShowPopupMenu", _container);
            result.ShowPopupMenu.Called += ShowPopupMenuOnCalled;
            result.PositionChanged = new CallbackWebObject("PositionChanged", _container);
            result.PositionChanged.Called += PositionChangedOnCalled;
            // PositionChanged and the two hover callbacks turn off LockOnCall and AutoUnlock,
            // while ShowPopupMenu and Click keep the CallbackWebObject defaults.
            result.PositionChanged.LockOnCall = false;
            result.PositionChanged.AutoUnlock = false;
            result.MouseEnter = new CallbackWebObject("MouseEnter", _container);
            result.MouseEnter.Called += MouseEnterOnCalled;
            result.MouseEnter.LockOnCall = false;
            result.MouseEnter.AutoUnlock = false;
            result.MouseLeave = new CallbackWebObject("MouseEnter", _container);
            result.MouseLeave.Called += MouseLeaveOnCalled;
            result.MouseLeave.LockOnCall = false;
            result.MouseLeave.AutoUnlock = false;
            result.Click = new CallbackWebObject("Click", _container);
            result.Click.Called += ClickOnCalled;
            return result;
        }

        /// <summary>
        /// Args hold x, y and the task name. The new coordinates go onto the matching
        /// TaskWebObject, an unknown name is ignored, and no event is raised to listeners.
        /// </summary>
        private void PositionChangedOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            int x = Convert.ToInt32(callbackEventArgs.WebObject.Args[0]);
            int y = Convert.ToInt32(callbackEventArgs.WebObject.Args[1]);
            string taskName = callbackEventArgs.WebObject.Args[2] as string;
            TaskWebObject task = (_data as WorkflowWebObject).Tasks.FirstOrDefault(t => t.Name == taskName);
            if (task != null)
            {
                task.X = x;
                task.Y = y;
            }
        }
        /// <summary>
        /// Holds the TaskWebObject under the pointer, set by MouseEnterOnCalled (null if no task
        /// has that name) and reset to null on mouse leave.
        /// </summary>
        public TaskWebObject HoveredTask { get; set; }
        public event EventHandler<TaskMouseEventArgs> MouseLeaved;
        /// <summary>
        /// Args[0] is the task name. Hover state is cleared before MouseLeaved fires, so handlers
        /// already see no hovered task.
        /// </summary>
        private void MouseLeaveOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            string taskName = (string)e.WebObject.Args[0];
            this.HoveredTask = null;
            if (MouseLeaved != null)
            {
                MouseLeaved(this, new TaskMouseEventArgs() { TaskName = taskName });
            }
        }

        public event EventHandler<TaskMouseEventArgs> MouseEntered;
        /// <summary>
        /// The entered task is looked up before MouseEntered fires, so handlers can read
        /// HoveredTask.
        /// </summary>
        private void MouseEnterOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            string taskName = (string)e.WebObject.Args[0];
            this.HoveredTask = GetTask(taskName);
            if (MouseEntered != null)
            {
                MouseEntered(this, new TaskMouseEventArgs() { TaskName = taskName });
            }
        }

        public event EventHandler<PopupMenuEventArgs> Click;
        /// <summary>
        /// Args 0 to 3 are x, y, width and height, and a fifth arg names a task. With a workflow
        /// set, the tag is the model task from _workflow.GetTask; otherwise it is the TaskWebObject
        /// with that name, or null. The event sender is the callback object, not this renderer.
        /// </summary>
        private void ClickOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            int x = Convert.ToInt32(callbackEventArgs.WebObject.Args[0]);
            int y = Convert.ToInt32(callbackEventArgs.WebObject.Args[1]);
            int width = Convert.ToInt32(callbackEventArgs.WebObject.Args[2]);
            int height = Convert.ToInt32(callbackEventArgs.WebObject.Args[3]);
            object tag = null;
            // Exactly five args marks a click on a task; with four, the tag stays null.
            if (callbackEventArgs.WebObject.Args.Count() == 5)
            {
                string taskName = callbackEventArgs.WebObject.Args[4] as string;
                if (_workflow != null)
                {
                    tag = _workflow.GetTask(taskName);
                }
                else 
                {
                    tag = (_data as WorkflowWebObject).Tasks.FirstOrDefault(t => t.Name == taskName);
                }
            }
            if (Click != null)
            {
                Click(sender, new PopupMenuEventArgs(x, y, width, height, tag));
            }
        }

        public event EventHandler<PopupMenuEventArgs> PopupMenuCalled;
        /// <summary>
        /// Parses the same argument layout as ClickOnCalled and resolves the tag the same way, but
        /// raises PopupMenuCalled instead.
        /// </summary>
        private void ShowPopupMenuOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs)
        {
            int x = Convert.ToInt32(callbackEventArgs.WebObject.Args[0]);
            int y = Convert.ToInt32(callbackEventArgs.WebObject.Args[1]);
            int width = Convert.ToInt32(callbackEventArgs.WebObject.Args[2]);
            int height = Convert.ToInt32(callbackEventArgs.WebObject.Args[3]);
            object tag = null;
            if (callbackEventArgs.WebObject.Args.Count() == 5)
            {
                string taskName = callbackEventArgs.WebObject.Args[4] as string;
                if (_workflow != null)
                {
                    tag = _workflow.GetTask(taskName);
                }
                else
                {
                    tag = (_data as WorkflowWebObject).Tasks.FirstOrDefault(t => t.Name == taskName);
                }
            }
            if (PopupMenuCalled != null)
            {
                PopupMenuCalled(sender, new PopupMenuEventArgs(x, y, width, height, tag));
            }
        }

        /// <summary>
        /// Lays tasks out depth-first. Each task not yet in createdTask is placed at (x, y), its
        /// successors through outputs named NextTask go 120 units to the right, and each later
        /// sibling moves 40 down. Because y is passed by ref, a subtree's rows push later siblings
        /// below it. Example: start tasks A then D, with A leading to B and C, give A (40,40), B
        /// (160,40), C (160,80), D (40,120).
        /// </summary>
        public void CreateListTasks(WorkflowWebObject data, Dictionary<ACT.Core.Workflow.Task, TaskWebObject> createdTask, IEnumerable<ACT.Core.Workflow.Task> tasks, ref int x, ref int y)
        {
            bool first = true;
            foreach(ACT.Core.Workflow.Task wt in tasks)
            {
                // createdTask keeps each task to one entry even when several predecessors or a
                // cycle reach it, which also ends the recursion.
                if (!createdTask.ContainsKey(wt))
                {
                    if (!first)
                    {
                        // Only siblings after the first move down; the first shares its parent's
                        // row.
                        y = y + 40;
                    }
                    // These style names must match those registered in SetWorkflow: UserInputTask
                    // gets UI, every other task Product.
                    string style = "Product";
                    if (wt is UserInputTask)
                    {
                        style = "UI";
                    }
                    Core.UI.HTMLRenderer.TaskWebObject task = new UI.HTMLRenderer.TaskWebObject() { Name = wt.Name, Caption = wt.Caption, X = x, Y = y, Style = style };
                    data.Tasks.Add(task);
                    createdTask.Add(wt, task);
                    int nx = x + 120;
                    IEnumerable<ACT.Core.Workflow.Task> tasksOut = wt.GetOutputs().Where(o => o.Name == "NextTask").Select(o => o.Node as ACT.Core.Workflow.Task);
                    CreateListTasks(data, createdTask, tasksOut, ref nx, ref y);
                    first = false;
                }
            }
        }
        /// <summary>
        /// Stores the model and appends its tasks and links to the current data without clearing
        /// existing ones; UpdateData clears first.
        /// </summary>
        public void SetWorkflow(ACT.Core.Workflow.Workflow workflow)
        {
            this._workflow = workflow;
            WorkflowWebObject result = _data as WorkflowWebObject;
            // AddTaskStyle returns an existing style of that name, so repeated calls reassign the
            // same colours rather than adding styles.
            IWCTaskStyle userInputStyle = this.AddTaskStyle("UI");
            userInputStyle.FillColorGradient1 = "#70ad47";
            userInputStyle.FillColorGradient2 = "#70ad47";
            userInputStyle.TextRefY = 12;
            userInputStyle.StrokeColor = "#507e32";
            IWCTaskStyle productStyle = this.AddTaskStyle("Product");
            productStyle.FillColorGradient1 = "#5b9bd5";
            productStyle.FillColorGradient2 = "#5b9bd5";
            productStyle.StrokeColor  = "#41719c";
            productStyle.TextRefY = 12;
            // Layout starts at (40, 40) for the first start task.
            int y = 40;
            int x = 40;
            Dictionary<ACT.Core.Workflow.Task, TaskWebObject> createdTask = new Dictionary<ACT.Core.Workflow.Task, TaskWebObject>();
            CreateListTasks(result, createdTask, _workflow.GetStartTasks(), ref x, ref y);

            foreach (GraphLink link in _workflow.Links)
            {
                // Node1 becomes the link's In end and Node2 its Out end, both referring to tasks
                // by name.
                result.Links.Add(new UI.HTMLRenderer.TaskLinkWebObject() { Name = link.Name, In = link.Node1.Name, Out = link.Node2.Name });
            }
        }

        public ACT.Core.Workflow.Workflow Workflow { get { return _workflow; } }

        /// <summary>
        /// Rebuilds the data from the stored model, so SetWorkflow must have been called before.
        /// Styles survive because Clear empties only tasks and links.
        /// </summary>
        public void UpdateData()
        {
            this.Clear();
            this.SetWorkflow(this.Workflow);
        }
        /// <summary>
        /// Adds without checking for an existing name; GetTask and RemoveTask then act on the first
        /// match.
        /// </summary>
        public IWCTask AddTask(string name, string caption, int x, int y, object tag, string style = "Default")
        {
            TaskWebObject result = new TaskWebObject() { Name = name, Caption = caption, X = x, Y = y, Tag = tag, Style = style };
            (_data as WorkflowWebObject).Tasks.Add(result);
            return result;
        }

        /// <summary>
        /// Creates a child component renderer through the container's UIRenderer, initialises it,
        /// fixes it at 100 by 100, and attaches it to a task with an empty caption. Tag holds the
        /// renderer and Component holds its web object.
        /// </summary>
        public TaskWebObject AddComponentTask(string name, string componentType, int x, int y, out ComponentRenderer comp, string style = "Default")
        {
            TaskWebObject result = new TaskWebObject() { Name = name, Caption = "", X = x, Y = y, Style = style };
            Component component = new Component()
            {
                Name = name,
                ComponentType = componentType
            };
            comp = ((UIRenderer)_container.Renderer).CreateComponentRenderer(_container, null,null ,component);
            comp.Initialize();
            comp.ComponentWebObject.Path = new List<string>();
            comp.HeightType = ComponentLengthType.Fixed;
            comp.Height = 100;
            comp.WidthType = ComponentLengthType.Fixed;
            comp.Width = 100;
            result.Tag = comp;
            result.Component = comp.ComponentWebObject;
            (_data as WorkflowWebObject).Tasks.Add(result);
            return result;
        }
        public TaskWebObject GetTask(string name)
        {
            return (_data as WorkflowWebObject).Tasks.FirstOrDefault(t=>t.Name == name);
        }
        public bool ContainTask(string name)
        {
            return (_data as WorkflowWebObject).Tasks.Any(t => t.Name == name);
        }
        public IEnumerable<TaskWebObject> GetTasks()
        {
            return (_data as WorkflowWebObject).Tasks;
        }


        public IWCTaskLink AddTaskLink(string name, string inTask, string outTask)
        {
            TaskLinkWebObject result = new TaskLinkWebObject() { Name = name, In = inTask, Out = outTask };
            (_data as WorkflowWebObject).Links.Add(result);
            return result;
        }

        /// <summary>
        /// Removes only the first link with that name; an unknown name is ignored.
        /// </summary>
        public void RemoveLink(string name)
        {
            TaskLinkWebObject link = (_data as WorkflowWebObject).Links.FirstOrDefault(t => t.Name == name);
            if (link != null)
            {
                (_data as WorkflowWebObject).Links.Remove(link);
            }
        }

        /// <summary>
        /// Deleting a task also removes every link whose In or Out names it, so no link points at a
        /// missing task; an unknown name does nothing.
        /// </summary>
        public void RemoveTask(string name)
        {
            WorkflowWebObject data = (_data as WorkflowWebObject);
            TaskWebObject task = data.Tasks.FirstOrDefault(t => t.Name == name);
            if (task != null)
            {
                data.Tasks.Remove(task);
                data.Links.RemoveAll(l => l.In == name || l.Out == name);
            }
        }

        public bool GotLink(string name)
        {
            TaskLinkWebObject link = (_data as WorkflowWebObject).Links.FirstOrDefault(t => t.Name == name);
            return link != null;
        }
        public void Clear()
        {
            WorkflowWebObject data = (_data as WorkflowWebObject);
            data.Tasks.Clear();
            data.Links.Clear();
        }

        public IWCTaskStyle AddTaskStyle(string name)
        {
            return AddTaskStyle(name,null);
        }

        /// <summary>
        /// An existing style with that name is returned unchanged and copyFrom is ignored.
        /// Otherwise a new style is created, copied from copyFrom when given. copyFrom must name a
        /// registered style, because GetStyle uses the dictionary indexer.
        /// </summary>
        public IWCTaskStyle AddTaskStyle(string name, string copyFrom)
        {
            TaskStyleWebObject result;
            WorkflowWebObject data = (_data as WorkflowWebObject);
            if (data.TaskStyles.ContainsKey(name))
            {
                result = data.TaskStyles[name];
            }
            else
            {
                TaskStyleWebObject copyFromStyle = null;
                if (copyFrom != null)
                {
                    copyFromStyle = GetStyle(copyFrom);
                }
                if (copyFromStyle != null)
                {
                    result = new TaskStyleWebObject(copyFromStyle);
                }
                else
                {
                    result = new TaskStyleWebObject();
                }
                data.TaskStyles.Add(name, result);
            }
            return result;
        }
        public TaskLinkStyleWebObject AddTaskLinkStyle(string name)
        {
            return this.AddTaskLinkStyle(name,null);
        }
        /// <summary>
        /// Follows the same rules as AddTaskStyle, for link styles.
        /// </summary>
        public TaskLinkStyleWebObject AddTaskLinkStyle(string name, string copyFrom)
        {
            TaskLinkStyleWebObject result;
            WorkflowWebObject data = (_data as WorkflowWebObject);
            if (data.TaskLinkStyles.ContainsKey(name))
            {
                result = data.TaskLinkStyles[name];
            }
            else
            {
                TaskLinkStyleWebObject copyFromStyle = null;
                if (copyFrom != null)
                {
                    copyFromStyle = GetLinkStyle(copyFrom);
                }
                if (copyFromStyle != null)
                {
                    result = new TaskLinkStyleWebObject(copyFromStyle);
                }
                else
                {
                    result = new TaskLinkStyleWebObject();
                }
                data.TaskLinkStyles.Add(name, result);
            }
            return result;
        }
        /// <summary>
        /// Uses the dictionary indexer, so an unknown name throws KeyNotFoundException.
        /// </summary>
        public TaskStyleWebObject GetStyle(string name)
        {
            WorkflowWebObject data = (_data as WorkflowWebObject);
            return data.TaskStyles[name];
        }

        public TaskLinkStyleWebObject GetLinkStyle(string name)
        {
            WorkflowWebObject data = (_data as WorkflowWebObject);
            return data.TaskLinkStyles[name];
        }

        /// <summary>
        /// The size comes from the task's style, not the task, so the task must exist and its style
        /// must be registered.
        /// </summary>
        public Point2D GetTaskDimension(string taskName)
        {
            TaskWebObject task = GetTask(taskName);
            TaskStyleWebObject taskStyle = GetStyle(task.Style);
            return new Point2D((double)taskStyle.Width, (double)taskStyle.Height);
        }
        public Point2D GetTaskPosition(string taskName)
        {
            TaskWebObject task = GetTask(taskName);
            return new Point2D((double)task.X, (double)task.Y);
        }
        /// <summary>
        /// The centre is top-left plus half the style size: a task at (40,40) with a 100 by 40
        /// style gives (90,60).
        /// </summary>
        public Point2D GetTaskMiddlePosition(string taskName)
        {
            Point2D position = GetTaskPosition(taskName);
            Point2D dimension = GetTaskDimension(taskName);
            return new Point2D(position.X + dimension.X * 0.5, position.Y + dimension.Y * 0.5);
        }

        /// <summary>
        /// Inverse of GetTaskMiddlePosition: centre (200,150) with a 100 by 40 style stores X 150
        /// and Y 130, converted to int.
        /// </summary>
        public void SetTaskMiddlePosition(string taskName, Point2D pos)
        {
            TaskWebObject task = GetTask(taskName);
            Point2D dimension = GetTaskDimension(taskName);
            task.X = Convert.ToInt32(System.Math.Abs(pos.X - dimension.X * 0.5));
            task.Y = Convert.ToInt32(System.Math.Abs(pos.Y - dimension.Y * 0.5));
        }
    }
}
