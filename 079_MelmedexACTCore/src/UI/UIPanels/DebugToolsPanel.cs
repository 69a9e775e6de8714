/*
 * Builds a tabbed debugging panel with a log, a tree of the current layout's components, a graph
 * of the repository's action and operator instances, and charts of the sizes of outgoing WebSocket
 * messages. The override Initialize creates the tabs, charts, property dialog and buttons, and
 * starts a one-second timer that lets the charts push updates to the client. The toolbar buttons
 * add and remove handlers on the static WebService events, and those handlers log messages and
 * feed the charts. Initialize(UIContainer) must supply the main container before the layout tree
 * is built or messages are filtered by name. Dispose stops the timer and detaches both handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;

using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;

using Melmedex.ACT.Language.Core;

namespace Melmedex.ACT.Core.UI.UIPanels
{
	/// <summary>
	/// Represents a layout panel used to debug various actions
	/// </summary>
	[UIComponent]
	public class DebugToolsPanel : PanelComponentRenderer
	{
		/// <summary>
		/// Each callback runs once, at the very end of the override Initialize, with this panel. By
		/// then the tabs, charts, dialog and buttons already exist. The dictionary is static, so it
		/// is shared by every panel, and only entries present when a panel initializes reach that
		/// panel.
		/// </summary>
		public static Dictionary<string, Action<DebugToolsPanel>> AdditionalDebugToolsInit = new Dictionary<string, Action<DebugToolsPanel>>();
		/// <summary>
		/// Each key becomes the name and caption of an extra button in the Buttons list. Its action
		/// receives this panel and the clicked button. Only entries added before Initialize runs
		/// get a button.
		/// </summary>
		public static Dictionary<string, Action<DebugToolsPanel, ButtonComponentRenderer>> AdditionalDebugToolsAction = new Dictionary<string, Action<DebugToolsPanel, ButtonComponentRenderer>>();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="container">Container</param>
		/// <param name="parent">Parent component</param>
		/// <param name="layoutDefinition">Layout definition</param>
		/// <param name="definition">Component definition</param>
		/// <param name="component">Component</param>
		public DebugToolsPanel(UIContainer container, 
							   PanelComponentRenderer parent, 
							   LayoutDefinition layoutDefinition, 
							   XmlDataModel.UI.ComponentDefinition definition, 
							   XmlDataModel.UI.Component component) :
			base(container, parent, layoutDefinition, definition, component)
		{}

		/// <summary>
		/// Main container
		/// </summary>
		public UIContainer MainContainer
		{ 
			// Null until Initialize(UIContainer) is called. The UI Layout button and both
			// WebSocket log handlers read it.
			get
			{
				return _mainContainer;
			}
		}

		/// <summary>
		/// Initialize
		/// </summary>
		/// <param name="container">Corresponding container</param>
		public void Initialize(UIContainer container)
		{
			// The UI Layout button walks this container's current panel. The message handlers
			// compare this container's name with the sending web service's name.
			_mainContainer = container;
		}

		/// <summary>
		/// Dispose 
		/// </summary>
		public void Dispose()
		{
			_refreshTimer.Dispose();

			// Removing a handler that was never added leaves a C# event unchanged, so these lines
			// also work when the WebSocket buttons were never switched on. A new delegate for the
			// same method on the same instance compares equal to the stored one, so -= removes it.
			ACT.Core.UI.WebService.MessageReceived -= new EventHandler<SentMessageEventArgs>(OnMessageReceived);
			ACT.Core.UI.WebService.MessageSent -= new EventHandler<SentMessageEventArgs>(OnMessageSent);
		}

		public override void Initialize()
		{
			// Runs base initialization before "Tabs" and "Buttons" are looked up by name and the
			// debug content is added to them.
			base.Initialize();

			// Retrieve tabs
			TabsComponent tabs = GetComponent<TabsComponent>("Tabs");

			#region Log page
			tabs.AddTab<LogComponentRenderer>("Log", "logComponent");
			#endregion

			#region UI Layout
			// Selecting a node in this tree opens the property dialog for the component the node
			// is tagged with.
			_tree = tabs.AddTab<TreeComponentRenderer>("UI Layout", "treeComponent");
			_tree.ItemSelected += _tree_ItemSelected;
			#endregion

			#region Workflow
			_workflow = tabs.AddTab<WorkflowComponentRenderer>("Workflow", "workflowComponent");
			#endregion

			#region Packet/size profiling tab
			// The profiling tab holds two half-width charts side by side (bar and pie of total
			// bytes per component) above one full-width plot of each message's size.
			ComponentListComponentRenderer packetSizeProfilingComp = tabs.AddTab<ComponentListComponentRenderer>("ProfilingPacketSize", "componentListComponent");
			
			_packetSizePerComp = packetSizeProfilingComp.AddComponent<ChartComponentRenderer>("chartComponent", "PacketPerComp");
			_packetSizePerComp.WidthType = ComponentLengthType.Percentage;
			_packetSizePerComp.Width = 50.0f;
			_packetSizePerComp.HeightType = ComponentLengthType.Percentage;
			_packetSizePerComp.Height = 50.0f;
			// Each chart starts with empty x and y lists. OnMessageSent then fills them through
			// AddOrSetValue.
			_packetSizePerComp.Bar(new IronPython.Runtime.PythonList(), new IronPython.Runtime.PythonList());

			_packetSizePerCompPie = packetSizeProfilingComp.AddComponent<ChartComponentRenderer>("chartComponent", "PacketPerCompPie");
			_packetSizePerCompPie.WidthType = ComponentLengthType.Percentage;
			_packetSizePerCompPie.Width = 50.0f;
			_packetSizePerCompPie.HeightType = ComponentLengthType.Percentage;
			_packetSizePerCompPie.Height = 50.0f;
			_packetSizePerCompPie.Pie(new IronPython.Runtime.PythonList(), new IronPython.Runtime.PythonList());

			_packetSizeVariation = packetSizeProfilingComp.AddComponent<ChartComponentRenderer>("chartComponent", "PacketSizeVariationComp");
			_packetSizeVariation.WidthType = ComponentLengthType.Percentage;
			_packetSizeVariation.Width = 100.0f;
			_packetSizeVariation.HeightType = ComponentLengthType.Percentage;
			_packetSizeVariation.Height = 50.0f;
			_packetSizeVariation.Plot(new IronPython.Runtime.PythonList(), new IronPython.Runtime.PythonList());

			// Suspend the webobject refreshing of the chart childrens in order to prevent huge amount of packets sent
			// in the client when profiling is running. This will be valid until the first time we reload the list.
			packetSizeProfilingComp.SuspendRefresh();

			// System.Timers.Timer raises Elapsed on a thread-pool thread, so the refresh toggle is
			// marshalled to the UI thread. Each tick allows one refresh and suspends again at
			// once. Chart changes made between ticks therefore reach the client at most about once
			// a second.
			_refreshTimer = new System.Timers.Timer(1000); // Refreshing charts every seconds is enough ...
			_refreshTimer.Elapsed += (sender, args) => {
				((UIRenderer)Container.Renderer).UICallDelegate(() => {
																		// We need to run the AllowRefresh in the UI thread otherwise the webobject refresh will be done
																		// asynchronously and not prevented

					// HTML rendering calls the InitializeWebObject each time the tab is changed
					// which is reseting the webobject refresh mode
					packetSizeProfilingComp.AllowRefresh();
					// Suspending again right away holds back the updates made until the next tick.
					packetSizeProfilingComp.SuspendRefresh();
				});
			};
			_refreshTimer.Start();
			#endregion

			#region Dialog
			// The dialog shows the reflected properties of the component picked in the UI Layout
			// tree. It is created outside this panel's own layout.
			_propDlg = AddIndependantComponent("dialogComponent", "createEntityDialog") as DialogComponentRenderer;

			_propDlg.HeightType = ComponentLengthType.FitToContent;

			_propDlg.AddCSSProperty("background-color", "#414042");
			_propDlg.Title = "Edit...";
			_propDlg.Width = 300f;

			// Use dedicate layout
			_propDlg.SetLayout(UIFactories.GetLayoutDefinitionByName("OnlyPropertyLayout"));

			_propDlg.ShowHeader = false;
			_propDlg.CloseWhenClickOutside = true;
			_propDlg.Modal = false;
			_propDlg.Resizable = false;
			_propDlg.Animation = DialogAnimation.None;
			_propDlg.Opacity = 0.9;

			PropertiesComponentRenderer prop = (PropertiesComponentRenderer)_propDlg.GetComponent("Properties");
			prop.WidthType = ComponentLengthType.Percentage;
			prop.Width = 100f;
			prop.HeightType = ComponentLengthType.FitToContent;

			prop.AddCSSProperty("background-color", "transparent");
			prop.LabelColor = "#FFF";
			prop.OneLineDisplay = false;
			#endregion

			#region Buttons
			// These buttons are toggles, and their background color is their only on/off state.
			// The WebSocket handlers compare against the exact string "#c0c0c0", so the initial
			// color must stay identical to it.
			ComponentListComponentRenderer btns = GetComponent<ComponentListComponentRenderer>("Buttons"); // We have a default ... so no need to add it here    

			btns.SetOffset(5, 5);
			btns.SetMargin(5);

			ButtonComponentRenderer wsr = (ButtonComponentRenderer)btns.AddComponent("buttonComponent", "WebSocketR");
			wsr.SetBasicDatas("WebSocket R", null, "Log all received WebSocket messages.");
			wsr.BackgroundColor = "#c0c0c0";
			wsr.ButtonClicked += WSR_ButtonClicked;
			wsr.SetSize(90, 20);

			ButtonComponentRenderer wss = (ButtonComponentRenderer)btns.AddComponent("buttonComponent", "WebSocketS");
			wss.SetBasicDatas("WebSocket S", null, "Log all sent WebSocket messages.");
			wss.BackgroundColor = "#c0c0c0";
			wss.ButtonClicked += WSS_ButtonClicked;
			wss.SetSize(90, 20);

			ButtonComponentRenderer rf = (ButtonComponentRenderer)btns.AddComponent("buttonComponent", "UIFactories");
			rf.SetBasicDatas("UIFactories", null, "Log content of UIFactories.");
			rf.BackgroundColor = "#c0c0c0";
			rf.ButtonClicked += UIFactories_ButtonClicked;
			rf.SetSize(90, 20);

			ButtonComponentRenderer uilayout = (ButtonComponentRenderer)btns.AddComponent("buttonComponent", "UILayout");
			uilayout.SetBasicDatas("UI Layout", null, "Explore UI layout components.");
			uilayout.BackgroundColor = "#c0c0c0";
			uilayout.ButtonClicked += UILayout_ButtonClicked;
			uilayout.SetSize(90, 20);

			ButtonComponentRenderer repo = (ButtonComponentRenderer)btns.AddComponent("buttonComponent", "Language");
			repo.SetBasicDatas("Language", null, "Lists all actions and operators.");
			repo.BackgroundColor = "#c0c0c0";
			repo.ButtonClicked += Repository_ButtonClicked;
			repo.SetSize(90, 20);

			ButtonComponentRenderer workflow = (ButtonComponentRenderer)btns.AddComponent("buttonComponent", "Workflow");
			workflow.SetBasicDatas("Workflow", null, "Display all workflows.");
			workflow.BackgroundColor = "#c0c0c0";
			workflow.ButtonClicked += Workflow_ButtonClicked;
			workflow.SetSize(90, 20);

			ButtonComponentRenderer loadAllWorkflows = (ButtonComponentRenderer)btns.AddComponent("buttonComponent", "LoadAllWorkflows");
			loadAllWorkflows.SetBasicDatas("LoadAllWorkflows", null, ">Load all workflows.");
			loadAllWorkflows.BackgroundColor = "#c0c0c0";
			loadAllWorkflows.ButtonClicked += LoadAllWorkflows_ButtonClicked;
			loadAllWorkflows.SetSize(90, 20);

			// Clears all three charts and restarts the x index of the size-variation plot at 0.
			ButtonComponentRenderer clearChart = (ButtonComponentRenderer)btns.AddComponent("buttonComponent", "clearChart");
			clearChart.Caption = "ClearChart";
			clearChart.BackgroundColor = "#c0c0c0";
			clearChart.ButtonClicked += (sender, args) => {
				_packetSizePerComp.ClearData();
				_packetSizeVariation.ClearData();
				_packetSizePerCompPie.ClearData();
				_sendCount = 0;
			};
			clearChart.SetSize(90, 20);

			foreach (var kvp in DebugToolsPanel.AdditionalDebugToolsAction)
			{
				ButtonComponentRenderer buttonComponent = (ButtonComponentRenderer)btns.AddComponent("buttonComponent", kvp.Key);
				buttonComponent.SetBasicDatas(kvp.Key, null, null);
				buttonComponent.BackgroundColor = "#c0c0c0";
				// Since C# 5, each foreach iteration has its own kvp. Each button's lambda
				// therefore calls the action registered under its own key.
				buttonComponent.ButtonClicked += (sender, args) => 
				{ 
					kvp.Value((DebugToolsPanel)this, sender as ButtonComponentRenderer);
				};
				buttonComponent.SetSize(90, 20);
			}
			#endregion

			// Runs after every built-in and extra button exists, so callbacks can find and change
			// them.
			foreach (var kvp in DebugToolsPanel.AdditionalDebugToolsInit)
				kvp.Value((DebugToolsPanel)this);
		}

		/// <summary>
		/// Flood-fills one connected component, following links in both directions, and gives each
		/// reached node the same graph. A node whose Graph is already set is not revisited, so
		/// cycles end. Example: with links A→B and C→B, starting at A adds A, then B through A's
		/// out link, then C through B's in link, so all three share one graph.
		/// </summary>
		private void AddNodeAndChildrenToGraph(GraphNode node, Graph graph)
		{
			node.Graph = graph;
			graph.Nodes.Add(node);

			foreach (Link output in node.OutLinks)
			{
				if (output.NodeB.Graph == null)
				{
					AddNodeAndChildrenToGraph(output.NodeB, graph);
				}
			}

			foreach (Link input in node.InLinks)
			{
				if (input.NodeA.Graph == null)
				{
					AddNodeAndChildrenToGraph(input.NodeA, graph);
				}
			}
		}

		/// <summary>
		/// Lays out a subtree depth first. Each child is placed one column to the right of its
		/// parent. The first child shares the parent's row, and each later child starts on the row
		/// below the lowest row used by the previous sibling's subtree. maxY returns that lowest
		/// row. Example: A at (0,0) has children B and C, and B has child D. B goes to (1,0) and D
		/// to (2,0), which leaves maxY at 0. C then raises maxY to 1 and lands at (1,1), and the
		/// call returns 1.
		/// </summary>
		private void PositionNodeAndChildren(GraphNode node, out int maxY)
		{
			maxY = node.Y;
			bool first = true;
			_positionPath.Add(node);

			foreach (Link output in node.OutLinks)
			{
				// _positionPath holds only the nodes on the current recursion path. A link back to
				// an ancestor is skipped, which stops endless recursion on cycles.
				if (_positionPath.Contains(output.NodeB))
				{
					continue;
				}

				if (!first)
				{
					maxY++;
				}
				else
				{
					first = false;
				}

				GraphNode nextNode = output.NodeB;
				nextNode.X = node.X + 1;
				nextNode.Y = maxY;
				PositionNodeAndChildren(nextNode, out maxY);
			}

			// The node is removed when the call returns, so a node reached along two paths is
			// placed again by the later path.
			_positionPath.Remove(node);
		}

		private void LoadAllWorkflows_ButtonClicked(IComponentRenderer sender, ButtonClickedEventArgs e)
		{
			// Does nothing when no application is current. Otherwise each XML workflow not yet
			// marked loaded is read into the shared repository.
			var appl = ((UIRenderer)_container.Renderer).ApplicationContext.ApplicationsManager.CurrentApplication;
			if (appl != null)
			{
				foreach (var xmlWorkflow in appl.ApplicationDefinition.DataModel.Workflows.Where(w => !w.Loaded))
				{
					Language.Utilities.ReadFromXml(Repository.GetOrCreate(), xmlWorkflow);
				}
			}
		}

		private void Workflow_ButtonClicked(IComponentRenderer sender, ButtonClickedEventArgs e)
		{
			// Rebuilds the workflow tab from scratch on each click. It makes one node per action
			// and operator instance, links event targets and input producers, splits the nodes
			// into connected graphs, lays each graph out, stacks the graphs vertically, and sends
			// the tasks and links to the workflow component.
			Repository repo = Repository.GetOrCreate();

			_workflow.Clear();

			// Nodes are keyed by the instance object itself. Dictionary.Add throws on a duplicate
			// key, so each instance may appear only once across GetAllActions and GetAllOperators.
			Dictionary<object, GraphNode> nodes = new Dictionary<object, GraphNode>();
			List<Graph> graphs = new List<Graph>();
			List<Link> links = new List<Link>();

			foreach (ActionInstance action in repo.GetAllActions())
			{
				GraphNode newNode = new GraphNode() { Graph = null, Name = action.Definition.Name, Tag = action };
				nodes.Add(action, newNode);
			}
			foreach (OperatorInstance op in repo.GetAllOperators())
			{
				GraphNode newNode = new GraphNode() { Graph = null, Name = op.Definition.Name, Tag = op };
				nodes.Add(op, newNode);
			}

			// Event links run from an action to every action its events trigger. They carry no
			// "Op" style.
			foreach (ActionInstance action in repo.GetAllActions())
			{
				GraphNode aNode = nodes[action];
				
				foreach (string ev in action.Events.Keys)
				{
					foreach (ActionInstance evAction in action.GetActionsForEvent(ev))
					{
						Link link = new Link() { NodeA = aNode, NodeB = nodes[evAction] };
						aNode.OutLinks.Add(link);
						nodes[evAction].InLinks.Add(link);
						
						links.Add(link);
					}
				}
			}

			// Data links, styled "Op", run from the operator or action that produces an input to
			// the action that consumes it. The producer must be one of the repository's instances,
			// or the indexer throws KeyNotFoundException.
			foreach (ActionInstance action in repo.GetAllActions())
			{
				GraphNode aNode = nodes[action];

				foreach (string parameter in action.Definition.Inputs.Select(i => i.Name))
				{
					object parameterValue = action.GetInputExpression(parameter);

					if (parameterValue is OperatorInstance)
					{
						Link link = new Link() { NodeA = nodes[parameterValue], NodeB = aNode, Style = "Op" };
						aNode.InLinks.Add(link);
						nodes[parameterValue].OutLinks.Add(link);

						links.Add(link);
					}
					else if (parameterValue is ActionInstanceArgument)
					{
						ActionInstanceArgument argument = parameterValue as ActionInstanceArgument;
						Link link = new Link() { NodeA = nodes[argument.ActionInstance], NodeB = aNode, Style = "Op" };
						aNode.InLinks.Add(link);
						nodes[argument.ActionInstance].OutLinks.Add(link);

						links.Add(link);
					}
				}
			}

			// Applies the same input linking to operators, so chains of operators feeding
			// operators are linked too.
			foreach (OperatorInstance op in repo.GetAllOperators())
			{
				GraphNode oNode = nodes[op];
				
				foreach (string parameter in op.Definition.Inputs.Select(i => i.Name))
				{
					object parameterValue = op.GetInputExpression(parameter);

					if (parameterValue is OperatorInstance)
					{
						Link link = new Link() { NodeA = nodes[parameterValue], NodeB = oNode, Style = "Op" };
						oNode.InLinks.Add(link);
						nodes[parameterValue].OutLinks.Add(link);
						
						links.Add(link);
					}
					else if (parameterValue is ActionInstanceArgument)
					{
						ActionInstanceArgument argument = parameterValue as ActionInstanceArgument;
						Link link = new Link() { NodeA = nodes[argument.ActionInstance], NodeB = oNode, Style = "Op" };
						oNode.InLinks.Add(link);
						nodes[argument.ActionInstance].OutLinks.Add(link);
						
						links.Add(link);
					}
				}
			}

			// Each node not yet in a graph starts a new connected component, so the graphs
			// partition all the nodes.
			foreach (GraphNode node in nodes.Values)
			{
				if(node.Graph == null)
				{
					Graph newGraph = new Graph();
					graphs.Add(newGraph);
					AddNodeAndChildrenToGraph(node, newGraph);
				}
			}

			// Positionning node in graph
			foreach (Graph graph in graphs)
			{
				// Every graph was created from a node, so its list is never empty here.
				GraphNode firstOuterrNode = graph.Nodes.FirstOrDefault();

				GraphNode gNode = firstOuterrNode;
				HashSet<GraphNode> walkedNodes = new HashSet<GraphNode>() { gNode };
				// Walks up through the first input of each node to find a root to lay out from. It
				// stops at a node with no inputs, or when the walk comes back to a node it has
				// already visited.
				while (gNode.InLinks.Any())
				{
					// Find the final parent
					gNode = gNode.InLinks.First().NodeA;

					// HashSet.Add returns false for a node already visited.
					if(!walkedNodes.Add(gNode))
					{
						// loop !
						break;
					}
				}
				gNode.X = 0;
				gNode.Y = 0;
				int maxY = 0;

				// Only nodes reachable from gNode through out links are placed by this call.
				PositionNodeAndChildren(gNode, out maxY);
			}

			// Get size of graph and display it !!!
			int y = 0;
			// Shifts each graph so its smallest X becomes 0 and its smallest Y becomes the running
			// row offset y. Example: a first graph spanning rows 0 to 2 moves y to 3, and the next
			// graph's top row then lands on row 3.
			foreach(Graph graph in graphs)
			{
				int minX = graph.Nodes.First().X;
				int minY = graph.Nodes.First().Y;
				int maxX = graph.Nodes.First().X;
				int maxY = graph.Nodes.First().Y;

				foreach (GraphNode node in graph.Nodes)
				{
					if (node.X > maxX)
						maxX = node.X;
					if (node.X < minX)
						minX = node.X;

					if (node.Y > maxY)
						maxY = node.Y;
					if (node.Y < minY)
						minY = node.Y;
				}

				foreach (GraphNode graphNode in graph.Nodes)
				{
					graphNode.X -= minX;
					// Equivalent to Y = Y - minY + y.
					graphNode.Y -= minY - y;
					
					if (graphNode.Tag is IRemoteInstance)
					{
						// One column is 150 pixels and one row is 40, with a 10-pixel margin, so
						// X=2, Y=1 is drawn at (310, 50). The task key is the node's hash code,
						// and the links rebuild the same key below. IRemoteInstance is tested
						// first, so a remote instance is red even if it is also an ActionInstance.
						_workflow.AddTask(graphNode.GetHashCode().ToString(), graphNode.Name, graphNode.X * 150 + 10, graphNode.Y * 40 + 10, graphNode, "DefaultRed");
					}
					else if (graphNode.Tag is ActionInstance)
					{
						_workflow.AddTask(graphNode.GetHashCode().ToString(), graphNode.Name, graphNode.X * 150 + 10, graphNode.Y * 40 + 10, graphNode, "DefaultGreen");
					}
					else
					{
						_workflow.AddTask(graphNode.GetHashCode().ToString(), graphNode.Name, graphNode.X * 150 + 10, graphNode.Y * 40 + 10, graphNode, "DefaultBlue");
					}
				}

				// Moves the offset down by this graph's height in rows.
				y += maxY - minY + 1;
			}

			// Links whose Style is "Op" may start and end on either the right or left side of a
			// task.
			var style = _workflow.AddTaskLinkStyle("Op", "Default");
			style.StartDirections = new Melmedex.ACT.Interfaces.UserInterface.Components.Direction[] { Melmedex.ACT.Interfaces.UserInterface.Components.Direction.Right, Melmedex.ACT.Interfaces.UserInterface.Components.Direction.Left }; 
			style.EndDirections = new Melmedex.ACT.Interfaces.UserInterface.Components.Direction[] { Melmedex.ACT.Interfaces.UserInterface.Components.Direction.Right, Melmedex.ACT.Interfaces.UserInterface.Components.Direction.Left };

			foreach (Link link in links)
			{
				string key1 = link.NodeA.GetHashCode().ToString();
				string key2 = link.NodeB.GetHashCode().ToString();

				// The link key joins the two task keys, so both ends must match keys given to
				// AddTask above.
				IWCTaskLink wLink = _workflow.AddTaskLink(key1 + "_" + key2, key1, key2);
				wLink.Style = link.Style;
			}

			_workflow.Refresh();
		}

		private void Repository_ButtonClicked(IComponentRenderer sender, ButtonClickedEventArgs e)
		{
			// Logs one HTML-like message. Categories are sorted by identifier, and each is
			// followed by list items for its action definitions and then its operator definitions.
			var repo = Repository.GetOrCreate();

			var str = string.Empty;
			foreach (var cat in repo.GetCategories().OrderBy(cat => cat.Identifier))
			{
				str += cat.Identifier + "<br>";

				foreach (var actionDef in repo.GetActionDefinitionsByCategory(cat.Identifier))
				{
					str += "<li>" + actionDef.Name + "<br></li>";
				}

				foreach (var operatorDef in repo.GetOperatorDefinitionsByCategory(cat.Identifier))
				{
					str += "<li>" + operatorDef.Name + "<br></li>";
				}
			}

			Messages.Log.WriteMessage(str);
		}


		/// <summary>
		/// Mirrors the component hierarchy recursively. Each node is tagged with its component,
		/// which is how _tree_ItemSelected finds what to edit. Only panels are descended into.
		/// </summary>
		private void CreateEntityNodes(PanelComponentRenderer comp, ITreeNode parent)
		{
			foreach (ComponentRenderer entity in comp.GetComponents().Values)
			{
				ITreeNode node = _tree.CreateTreeNode(entity.Name, "");
				node.Caption = entity.Name + ": " + entity.ComponentDefinition.Name;
				node.Tag = entity;
				parent.AddChild(node);

				if (entity is PanelComponentRenderer)
				{
					CreateEntityNodes((PanelComponentRenderer)entity, node);
				}
			}
		}

		/// <summary>
		/// Hides the dialog first, then returns early for nodes whose Tag isn't a
		/// ComponentRenderer, so such a click only closes the dialog.
		/// </summary>
		private void _tree_ItemSelected(ITreeComponent sender, TreeItemSelectedEventArgs args)
		{
			// Hide the dialog when another component is editted
			_propDlg.Hide();

			ComponentRenderer entity = args.Node.Tag as ComponentRenderer;

			if (entity == null)
				return;

			List<Melmedex.ACT.Interfaces.UserObject.ISimProperty> props = new List<Melmedex.ACT.Interfaces.UserObject.ISimProperty>();
			int index = 0;
			foreach (System.Reflection.PropertyInfo propInfo in entity.ComponentWebObject.GetType().GetProperties())
			{
				// The pre-increment numbers the web object's properties from 1. The model's
				// properties continue the same count, so they follow after them.
				Core.Utilities.PropertyInfoWrapper pInfo = new Core.Utilities.PropertyInfoWrapper(entity.ComponentWebObject, propInfo, ++index);
				pInfo.ValueChanged += delegate(object s, Interfaces.UserObject.SimPropertyValueChangedEventArgs a)
									  {
										  entity.Refresh();
									  };
				// Every wrapper gets a change handler that refreshes the component, but only
				// visible ones are listed.
				if (pInfo.Visible)
					props.Add(pInfo);
			}

			if (entity.ComponentWebObject.Model != null)
			{
				foreach (System.Reflection.PropertyInfo propInfo in entity.ComponentWebObject.Model.GetType().GetProperties())
				{
					Utilities.PropertyInfoWrapper pInfo = new Utilities.PropertyInfoWrapper(entity.ComponentWebObject.Model, propInfo, ++index);
					pInfo.ValueChanged += delegate(object s, Interfaces.UserObject.SimPropertyValueChangedEventArgs a)
						{
							entity.Refresh();
						};
					if (pInfo.Visible)
						props.Add(pInfo);

				}
			}

			_propDlg.GetComponent<PropertiesComponentRenderer>("Properties").SetProperties(props);
			_propDlg.GetComponent("Properties").Refresh();
			
			// The dialog opens with its top-right corner at the last mouse position of its
			// container.
			_propDlg.SetPosition(_propDlg.Container.LastMouseX, _propDlg.Container.LastMouseY, DialogAlignement.TopRight);
			_propDlg.Show();
		}

		private void UILayout_ButtonClicked(IComponentRenderer sender, ButtonClickedEventArgs e)
		{
			// A new root replaces the old one on each click, so the tree shows the current panel
			// as it is when clicked. It needs Initialize(UIContainer) to have been called first.
			ITreeNode rootNode = _tree.CreateTreeNode("Layout", "");
			rootNode.Caption = "Layout: " + _mainContainer.CurrentPanel.Layout;

			_tree.SetTreeRoot(rootNode);
			_tree.HideRootNode(false);

			CreateEntityNodes((PanelComponentRenderer)_mainContainer.CurrentPanel, rootNode);

			_tree.Refresh();
		}

		private void WSR_ButtonClicked(IComponentRenderer sender, ButtonClickedEventArgs e)
		{
			if (sender is ButtonComponentRenderer)
			{
				ButtonComponentRenderer btn = sender as ButtonComponentRenderer;
				// The button's color is the toggle state. Grey attaches the handler and turns the
				// button pink, and any other color detaches it and turns it grey again.
				if (btn.BackgroundColor == "#c0c0c0")
				{
					ACT.Core.UI.WebService.MessageReceived += new EventHandler<SentMessageEventArgs>(OnMessageReceived); 
					btn.BackgroundColor = "#FFB2AD";
					Messages.Log.WriteMessage("Start to log WebSocket received messages.");
				}
				else
				{
					ACT.Core.UI.WebService.MessageReceived -= new EventHandler<SentMessageEventArgs>(OnMessageReceived); 
					btn.BackgroundColor = "#c0c0c0";
					Messages.Log.WriteMessage("Stop to log WebSocket received messages.");
				}

			}
		}

		private void OnMessageReceived(object sender, SentMessageEventArgs e)
		{
			// WebService events are static, so messages from other web services are dropped by
			// comparing their names with the main container's.
			if (e.WebService.Name != MainContainer.Name)
				return;

			Messages.Log.WriteMessage(String.Format("[WS R] {0}: {1} - {2}", e.WebService.Name, e.ServiceName, e.WebObj));
		}

		private void WSS_ButtonClicked(IComponentRenderer sender, ButtonClickedEventArgs e)
		{
			if (sender is ButtonComponentRenderer)
			{
				ButtonComponentRenderer btn = sender as ButtonComponentRenderer;
				if (btn.BackgroundColor == "#c0c0c0")
				{
					ACT.Core.UI.WebService.MessageSent += new EventHandler<SentMessageEventArgs>(OnMessageSent);
					btn.BackgroundColor = "#FFB2AD";
					Messages.Log.WriteMessage("Start to log WebSocket sent messages.");
				}
				else
				{
					ACT.Core.UI.WebService.MessageSent -= new EventHandler<SentMessageEventArgs>(OnMessageSent);
					btn.BackgroundColor = "#c0c0c0";
					Messages.Log.WriteMessage("Stop to log WebSocket sent messages.");
				}

			}
		}

		private void OnMessageSent(object sender, SentMessageEventArgs e)
		{
			if (e.WebService.Name != MainContainer.Name)
				return;

			var webObject = e.WebObj;
			ComponentWebObject componentObj = webObject as ComponentWebObject;
			SendMessageWebObject sendObj = webObject as SendMessageWebObject;

			// Skips messages caused by logging. If WriteMessage sends a message synchronously,
			// this handler re-enters with the flag set and returns at once. Messages for the log
			// component, or carrying log data, are also skipped.
			if (_ourLogMessage
				|| (componentObj != null && componentObj.ComponentName == "logComponent")
				|| (sendObj != null && sendObj.Data is LogWebObject))
			{
				return;
			}

			if (componentObj != null)
			{
				// Bar and pie charts show running totals per component: 120 bytes recorded earlier
				// plus an 80-byte message gives 200. The variation plot adds one point per
				// message, indexed by _sendCount.
				string compName = componentObj.ComponentName ?? "unknown";
				int totNb = e.Message.Length;
				var val = _packetSizePerComp.GetValue(compName, null);
				if (val != null)
				{
					totNb += (int)val;
				}
				_packetSizePerComp.AddOrSetValue(compName, totNb);
				_packetSizePerCompPie.AddOrSetValue(compName, totNb);
				_packetSizeVariation.AddOrSetValue(_sendCount++, e.Message.Length);
			}

			// Set flag to not log this Log --> Can be limited to the Log Component
			_ourLogMessage = true;
			// The message length fills the {3} slot, so it prints right after the service name.
			string message = String.Format("[WS S] {0}: {1} ({3}) - {2}", this.Name, e.ServiceName, webObject, e.Message.Length);
			Messages.Log.WriteMessage(message);
			_ourLogMessage = false;
		}

		private void UIFactories_ButtonClicked(IComponentRenderer sender, ButtonClickedEventArgs e)
		{
			UIFactories.LogContentInformation();
		}

		private UIContainer _mainContainer;
		private TreeComponentRenderer _tree;
		private WorkflowComponentRenderer _workflow;

		private DialogComponentRenderer _propDlg;

		private ChartComponentRenderer _packetSizePerComp;
		private ChartComponentRenderer _packetSizePerCompPie;
		private ChartComponentRenderer _packetSizeVariation;

		private System.Timers.Timer _refreshTimer;
		/// <summary>
		/// Scratch set shared by the recursive calls of PositionNodeAndChildren. It is empty
		/// between layouts.
		/// </summary>
		private HashSet<GraphNode> _positionPath = new HashSet<GraphNode>();
		/// <summary>
		/// Next x index of the size-variation plot. ClearChart resets it to 0.
		/// </summary>
		private int _sendCount = 0;
		/// <summary>
		/// True only while OnMessageSent writes its own log line.
		/// </summary>
		private bool _ourLogMessage = false;
	}
}
