using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.Gui.Operations;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.EngineeringData.Commands;
using static Melmedex.EngineeringData.Utilities.FilterInformation;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.DataResponder;

namespace Melmedex.EngineeringData.Gui
{
    /// <summary>
    /// Addin class for the Engineering Data GUI extension to the Melmedex Workbench platform.
    /// </summary>
    public class Addin : AddinBase, IDefineGui
    {
        /// <summary>
        /// The workpage layout supported by this addin. This is the main workpage layout.
        /// </summary>
        internal const string EngineeringDataWorkpage = "EngineeringDataWorkpage";

        /// <summary>
        /// The Name of the Main ToolBar.
        /// </summary>
        internal const string ToolBarName = "Engineering Data";

        /// <summary>
        /// Single instance of the Addin
        /// </summary>
        private static Addin _AddinInstance = null;

        /// <summary>
        /// Has the entire interface been initilized with all of its eventhandlers, etc.
        /// </summary>
        private static bool _hasInitialized = false;

        /// <summary>
        /// The framework event handler.
        /// </summary>
        internal static FrameworkEventHandler _frameworkEventHandler;

        /// <summary>
        /// The event worker.
        /// </summary>
        internal static EventWorker _eventWorker = null;

        /// <summary>
        /// Values preserved relating to the view.
        /// </summary>
        private static bool _OutlineViewHasFocus = false;
        private static bool _DetailViewhasfocus = false;

        /// <summary>
        /// Values relating to managing the dialogs expected to be displayed.
        /// </summary>
        private static bool _projectReplacing = false;

        /// <summary>
        /// Reference to the images dictionary.
        /// </summary>
        private static ImageLibrary _images = null;
        // Local variables to determine if the selection changed on transition to EDW.
        private static bool hasContainerSelectionChanged = false;
        private static DataContainerReference containerInPS = null;

        /// <summary>
        /// The name the recently used files of Engineering Data are kept under.
        /// </summary>
        internal const string ApplicationName = "Engineering Data";

        // The static singleton accessible instance.
        public static Addin Instance
        {
            get { return Addin._AddinInstance; }
            internal set { Addin._AddinInstance = value; }
        }

        /// <summary>
        /// Public constructor created because it needs to be visible for serialization.  So even though this is a singleton, the constructor is public to allow
        /// serialization.  However, it will throw an error if inappropriately constructed more than once.
        /// </summary>
        public Addin()
        {
            // The framework must construct this class only once; a second construction throws
            // rather than silently replacing the instance that the static members rely on.
            if (null != Addin.Instance)
            {
                throw new ApplicationException("Class should only be constructed one time by the Framework");
            }
            else
            {
                Addin.Instance = this;
            }
        }

        /// <summary>
        /// Has the EDSpreadsheet Addin layout been initilized with all of its eventhandlers, etc.
        /// </summary>
        internal static bool HasInitialized
        {
            get
            {
                // The flag latches to true once the commands addin reports it is initialized and
                // is never reset, so later calls skip the check.
                if (!Addin._hasInitialized)
                {
                    if (EngineeringData.Commands.Addin.HasInitialized)
                    {
                        Addin._hasInitialized = true;
                    }
                }
                return Addin._hasInitialized;
            }
        }

        /// <summary>
        /// The Outline View has focus.
        /// </summary>
        internal static bool OutlineViewHasFocus
        {
            get
            {
                return Addin._OutlineViewHasFocus;
            }
        }

        /// <summary>
        /// The Detail View has focus.
        /// </summary>
        internal static bool DetailViewHasFocus
        {
            get
            {
                return Addin._DetailViewhasfocus;
            }
        }

        /// <summary>
        /// Indicates if there is a project switch.
        /// </summary>
        internal static bool DuringProjectSwitch
        {
            get { return Addin._projectReplacing; }
            set 
            {
                Addin._projectReplacing = value;
                // Entering a project operation always ends any Engineering Data edit on the
                // schematic view first, so no edit session survives into the replaced project.
                if (value)
                {
                    Operations.EditEngineeringData.EndEdit(PSView);
                }
            }
        }

        /// <summary>
        /// Returns the GraphingController attached to the given WorkSpace, creating it when needed so
        /// there is a unique GraphingController object for each WorkSpace.
        /// </summary>
        internal static GraphingController GraphingController(Workspace workspace)
        {
            // Each workspace carries its own controller as custom data, so charts in separate
            // workspaces never share graphing state.
            GraphingController graphingController = workspace.GetCustomData<GraphingController>(String.Empty);
            if (null == graphingController)
            {
                graphingController = new GraphingController(workspace.GetView("Charts", false) as ChartView);
                workspace.AttachCustomData(graphingController);
            }

            return graphingController;
        }

        /// <summary>
        /// This static method returns an images list that contains all of the custom images used by this package.
        /// </summary>
        internal static ImageLibrary Images
        {
            get
            {
                //Load Common Images
                if (null == _images)
                {
                    _images = new ImageLibrary();
                    //Load Custom Images
                    string AMTIExcelBasedAddinExecutionPath = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
                    // Custom images are looked up two levels above the assembly folder, falling
                    // back to three levels up when that folder is absent.
                    string imageDirectory = AMTIExcelBasedAddinExecutionPath + "/../../Images";

                    //If the image directory do not exist, see Debug and Test Image Directoy
                    if (!Directory.Exists(imageDirectory))
                    {
                        //Debug and Test Image Directoy
                        imageDirectory = AMTIExcelBasedAddinExecutionPath + "/../../../Images";
                    }

                    //IF image directory exist, add it
                    if (Directory.Exists(imageDirectory))
                    {
                        _images.AddImagesFromDirectory(imageDirectory);
                    }

                    //Add Common Images
                    string ImageDirectory = AMTIExcelBasedAddinExecutionPath + "/../../../Images";
                    // The common image folder three levels up is required: if it is absent the
                    // getter throws, and the cache stays null so the next access tries again.
                    if (Directory.Exists(ImageDirectory))
                    {
                        _images.AddImagesFromDirectory(ImageDirectory);
                    }
                    else
                    {
                        throw new Exception();
                    }
                }

                return Addin._images;
            }
        }

        /// <summary>
        /// Sets the addin into a useful state when loaded.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void Load(AddinLoadContext context)
        {
            // Load the translated strings if needed.
            TranslationFile.LoadTranslation("Addins/EngineeringData");

            // Add framework event handler
            if (Addin._frameworkEventHandler == null)
            {
                Addin._frameworkEventHandler = new FrameworkEventHandler();
            }

            // Add the event handlers
            if (Addin._eventWorker == null)
            {
                Addin._eventWorker = new EventWorker();
            }
            // In an interactive session the worker listens on the UI event manager; otherwise it
            // listens on the framework event manager, so batch runs still receive events.
            if (UIManager.IsRunningInteractively && UIManager.Instance != null && UIManager.Instance.EventManager != null)
            {
                UIManager.Instance.EventManager.Subscribe(Addin._eventWorker);
            }
            else
            {
                EventManager.FrameworkInstance.Subscribe(Addin._eventWorker);
            }
            context.CommandManager.RegisterAllFromAssembly(Assembly.GetAssembly(typeof(GraphingController)));
        }

        /// <summary>
        /// Clears any added content to the application when unloaded.
        /// </summary>
        public override void Unload(AddinUnloadContext context)
        {
            Addin._frameworkEventHandler.Dispose();
            if (Addin._eventWorker != null)
            {
                if (UIManager.IsRunningInteractively && UIManager.Instance != null && UIManager.Instance.EventManager != null)
                {
                    UIManager.Instance.EventManager.Unsubscribe(Addin._eventWorker);
                }
                else
                {
                    EventManager.FrameworkInstance.Unsubscribe(Addin._eventWorker);
                }
            }
            Addin._frameworkEventHandler = null;
            context.CommandManager.UnregisterAllFromAssembly(Assembly.GetAssembly(typeof(GraphingController)));
        }

        /// <summary>
        /// This method loads all of the Engineering Data GUI information.
        /// </summary>
        /// <param name="context">The context that the load is being performed within.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IDefineGui.Load(GuiDefineContext context)
        {
            //Load Custom Images
            string EngineeringDataGuiExecutionPath = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
            // Same two-level then three-level lookup as the Images property, but the chosen folder
            // is registered whether or not it exists.
            string imageDirectory = EngineeringDataGuiExecutionPath + "/../../Images";

            //If the image directory do not exist, see Debug and Test Image Directoy
            if (!Directory.Exists(imageDirectory))
            {
                //Debug and Test Image Directoy
                imageDirectory = EngineeringDataGuiExecutionPath + "/../../../Images";
            }

            context.RegisterImageDirectory(imageDirectory);

            // Register the command.
            context.RegisterAllFromExecutingAssembly();
        }

        /// <summary>
        /// Tracks whether the outline view or the detail view has focus after the active view changed.
        /// </summary>
        /// <param name="e"></param>
        public void ActiveViewChanged(FrameworkEventArgs e)
        {
            if (!Addin.HasInitialized)
            {
                return;
            }

            ActiveViewChangedEvent eventInfo = e.EventInformation as ActiveViewChangedEvent;
            // Activating the toolbox leaves both focus flags unchanged, so dragging from the
            // toolbox does not make the outline or detail view lose its recorded focus.
            if (((eventInfo != null) && !(eventInfo.NewView is ToolboxView)))
            {
                // The outline counts as focused for any DataView, or for a tabular view only when
                // it shows this workspace's containers table model.
                Addin._OutlineViewHasFocus = ((eventInfo.NewView is DataView) || ((eventInfo.NewView is TabularView) && ReferenceEquals(((TableView)(eventInfo.NewView as TabularView)).TableModel, ContainersTableModel.Instance(eventInfo.Workspace))));
                Addin._DetailViewhasfocus = eventInfo.NewView is PropertyView;
            }
        }

        /// <summary>
        /// Is called when an system is added, i.e., a user drags and drops from the Toolbox.
        /// </summary>
        /// <param name="e"></param>
        public void SystemFullyCreated(FrameworkEventArgs e)
        {
            if (!Addin.HasInitialized)
            {
                return;
            }

	        // A system created from the toolbox sets the filter from the new system's attributes;
	        // any attribute that is missing filters as an empty string.
	        SystemFullyCreatedEvent eventInfo = e.EventInformation as SystemFullyCreatedEvent;
	        if (eventInfo != null)
	        {
		        var entityReference = eventInfo.GetData("System") as DataReference;
		        var context         = eventInfo.GetData("CommandContext") as IProtectedContext;

		        string solverTypeName   = string.Empty;
		        string physicsTypeName  = string.Empty;
		        string analysisTypeName = string.Empty;
		        var    entity = context.Project.Bind<SystemEntity>(entityReference);
		        if (entity.Attributes.ContainsKey("SolverType"))
		        {
			        solverTypeName = entity.Attributes["SolverType"];
		        }
		        if (entity.Attributes.ContainsKey("PhysicsType"))
		        {
			        physicsTypeName = entity.Attributes["PhysicsType"];
		        }
		        if (entity.Attributes.ContainsKey("AnalysisType"))
		        {
			        analysisTypeName = entity.Attributes["AnalysisType"];
		        }
		        if (UIManager.IsRunningInteractively && UIManager.Instance != null)
		        {
                    SetToolboxFilter(UIManager.Instance.GetActiveWorkspace(), solverTypeName, physicsTypeName, analysisTypeName);
                }
	        }
	        else
	        {
		        // For a selection event, only the first selected component is inspected, and the
		        // filter changes only when its container is an Engineering Data container.
		        var selectionAddEvent = e.EventInformation as UISelectionEvent;
		        if (selectionAddEvent != null)
		        {
			        var container = CurrentContext.AsQueryContext.Project.GetContainerType(selectionAddEvent.GetSelection<IComponentSelection>().Items[0].Container);
			        if (container == EngineeringData.Commands.Addin.ContainerType)
			        {
				        var systemProperties = selectionAddEvent.GetSelection<IComponentSelection>().Items[0].GetSystemProperties();
				        string solverTypeName   = string.Empty;
				        string physicsTypeName  = string.Empty;
				        string analysisTypeName = string.Empty;
				        if (systemProperties.ContainsKey("SolverType"))
				        {
					        // Each system property maps to a list of values; only the first value
					        // is used.
					        solverTypeName = systemProperties["SolverType"][0];
				        }
				        if (systemProperties.ContainsKey("PhysicsType"))
				        {
					        physicsTypeName = systemProperties["PhysicsType"][0];
				        }
				        if (systemProperties.ContainsKey("AnalysisType"))
				        {
					        analysisTypeName = systemProperties["AnalysisType"][0];
				        }
				        SetToolboxFilter(selectionAddEvent.View.Workspace, solverTypeName, physicsTypeName, analysisTypeName);
			        }
		        }
	        }
        }

        /// <summary>
        /// Triggerred when a Project Operation has begun.
        /// </summary>
        public void ProjectAboutToOperation()
        {
            Addin.DuringProjectSwitch = true;
        }

        /// <summary>
        /// Triggerred when a Project Operation has ended.
        /// </summary>
        public void ProjectOperationHasCompleted()
        {
            Addin.DuringProjectSwitch = false;
        }

        protected static View PSView
        {
            get;
            set;
        }

        /// <summary>
        /// The method is used to handle the internal events generated from EngineeringDataView
        /// This is used to handle the opening/closing of the edit mode
        /// </summary>
        /// <param name="eventInfo"></param>
        public void InternalEvents(IEvent eventInfo)
        {
            if (!HasInitialized)
            {
                return;
            }

            // Start
            if (eventInfo.Topic == "GuiTransaction")
            {
                // Schematic selection and tab changes arrive inside a GuiTransaction with Start
                // and End events. Start clears the pending state, the selection or tab events in
                // between record it, and End acts on it once. This stops one user action from
                // beginning or ending editing several times.
                if (eventInfo.Source == "ProjectSchematicView.CellSelectionChanged" ||
                    eventInfo.Source == "ProjectSchematicView.BlockSelectionChanged" ||
                    eventInfo.Source == "ActiveTabContextChanged")
                {
                    if (eventInfo.Name == "Start")
                    {
                        // Resetting at Start keeps a container picked in an earlier transaction
                        // from starting an edit in this one.
                        PSView = null;

                        hasContainerSelectionChanged = false;
                        containerInPS = null;
                        return;
                    }
                    else if (eventInfo.Name == "End" && hasContainerSelectionChanged)
                    {
                        // Editing begins only when a container was recorded and the Engineering
                        // Data workpage is active in an interactive session. A recorded change
                        // with no container, which happens when the user leaves an Engineering
                        // Data tab, ends the edit.
                        if (containerInPS != null && UIManager.IsRunningInteractively && UIManager.Instance != null)
                        {
                            //Set the edit mode if EngineeringDataWorkpage is active.
                            var workpage = UIManager.Instance.GetActiveWorkspace().Layout;
                            if (workpage != EngineeringDataWorkpage)
                                return;

                            Operations.EditEngineeringData.BeginEdit(PSView, containerInPS);
                        }
                        else
                        {
                            // For now, not supported for SchematicExecuation, scripting
                            Operations.EditEngineeringData.EndEdit(PSView);
                        }
                    }
                    // Transactions from these three sources are handled entirely above and never
                    // reach the checks below.
                    return;
                }
            }

            // THis is in addition to End Events above.
            if (Operations.EditEngineeringData.IsEditingED(UIManager.IsRunningInteractively ? UIManager.Instance.GetActiveWorkspace() : null) && eventInfo.Topic == "GuiTransaction" && eventInfo.Name == "End")
            {
                var workpage = UIManager.Instance.GetActiveWorkspace().Layout;
                if (workpage != EngineeringDataWorkpage)
                {
                    Operations.EditEngineeringData.EndEdit(PSView);
                }
            }

            // Selection Changed
            UISelectionEvent e = eventInfo as UISelectionEvent;
            // A selection event with data references always returns here, even when it comes from
            // another view, so it is never treated as a tab change.
            if (e != null && e.HasSelectionChange<DataReference>())
            {
                if (e.Name == "Selection Changed" && e.Topic == "SELECTION" && e.View.Name == "ProjectSchematic")
                {
                    PSView = e.View;

                    // Only the first Engineering Data container in the selection is used; the
                    // break skips the rest.
                    hasContainerSelectionChanged = false;
                    foreach (var item in e.GetSelection<DataContainerReference>())
                    {
                        var container = CurrentContext.AsQueryContext.Project.GetContainerType(item);
					    if (container == EngineeringData.Commands.Addin.ContainerType)
                        {
                            // The container is read-locked only while its filters are applied to
                            // the toolbox.
                            using (LockHelper.ContainerReadLock(CurrentContext.AsQueryContext, item))
                            {
                                //Change toolbox filters after selection change.
                                EngineeringData.Commands.Addin.SetContainerFilters(CurrentContext.AsCommandContext, item);
                            }

                            //Set the edit mode if EngineeringDataWorkpage is active.
                            var workpage = e.View.Workspace.Layout;
                            // An edit is queued for the transaction End only when the selection
                            // happens on the Engineering Data workpage; elsewhere only the filters
                            // change.
                            if (workpage == EngineeringDataWorkpage)
                            {
                                hasContainerSelectionChanged = true;
                                containerInPS = item;
                            }
                            break;
                        }
                    }
                }
                return;
            }

            ActiveTabContextChangedEvent eActiveTabContextChanged = eventInfo as ActiveTabContextChangedEvent;
            // A tab change is ignored when a schematic selection in the same transaction has
            // already recorded a container, so the selection takes precedence.
            if (eActiveTabContextChanged != null && !hasContainerSelectionChanged)
            {
                DataContainerReference currentTab = null;
                DataContainerReference priorTab = null;

                if (eActiveTabContextChanged.Current != null)
                {
                    currentTab = eActiveTabContextChanged.Current.Source as DataContainerReference;
                    // Tabs whose source is not an Engineering Data container are treated as no
                    // tab, so moving between two unrelated tabs records nothing.
                    if (currentTab == null ||
                        currentTab.Type != Melmedex.EngineeringData.Commands.Addin.ContainerType)
                        currentTab = null;
                }

                if (eActiveTabContextChanged.Prior != null)
                {
                    priorTab = eActiveTabContextChanged.Prior.Source as DataContainerReference;
                    if (priorTab == null ||
                        priorTab.Type != Melmedex.EngineeringData.Commands.Addin.ContainerType)
                        priorTab = null;
                }

                // The edit is bound to the schematic view of the workspace where the tab changed.
                PSView = eActiveTabContextChanged.View.Workspace.GetView("ProjectSchematic");
                if (currentTab != null)
                {
                    // Switching to an Engineering Data tab that differs from the prior one queues
                    // an edit for it; returning to the same tab records nothing.
                    if (currentTab != priorTab)
                    {
                        hasContainerSelectionChanged = true;
                        containerInPS = currentTab;
                    }
                }
                else
                  if (priorTab != null)
                {
                    // Leaving an Engineering Data tab for any other tab records a change with no
                    // container, so the transaction End ends the edit.
                    hasContainerSelectionChanged = true;
                    containerInPS = null;
                }
            }
        }

        /// <summary>
        /// This is an internal method used by the FrameworkEventHandler to update all out of date cache calculations
        /// during the save process on the Framework.  This is up here because each add-in needs to manage their own data
        /// in the cache that does not automatically dispose.
        /// </summary>
        /// <param name="eventInfo">The save event.</param>
        public void UpdateDataResponseController(IEvent eventInfo)
        {
            StandardDataEvent standardDataEvent;
            // Only standard events for Engineering Data containers go on to the recalculation
            // below.
            if (!Util.IsStandardEventForEDContainer(eventInfo, out standardDataEvent, true))
            {
                return;
            }

            var obj = eventInfo.GetData("CommandContext");
            if (obj == null)
            {
                return;
            }

            var commandContext = obj as IFullContext;
            if (commandContext == null)
            {
                return;
            }

            // There are a few scenarios, in which, we do not want to recalculate corresponding values on every Save.
			if (commandContext.EventManager.Name.Equals("SetTabularDataQualifier"))
			{
				var entityReference = standardDataEvent.GetData("Entity") as DataReference;
				if (entityReference != null)
				{
					// The false argument is passed unchanged to the controller for each entity
					// that the qualifier change affects.
					DataResponseController.ExecutePropertyData(commandContext, entityReference, false);
				}
			}
        }

        /// <summary>
        /// This method is used to set up the toolbox filter data attached to the specified workspace
        /// </summary>
        /// <param name="workspace">The workspace to get the Toolbox filter information</param>
        /// <param name="solverTypeName">The solver type.</param>
        /// <param name="physicsTypeName">The physics type.</param>
        /// <param name="analysisTypeName">The analysis type.</param>
        internal void SetToolboxFilter(Workspace workspace, string solverTypeName, string physicsTypeName, string analysisTypeName)
        {
            FilterData filterData = new FilterData(solverTypeName, physicsTypeName, analysisTypeName);
            // The filter is stored as workspace custom data, so each workspace keeps its own
            // solver, physics and analysis filter, and a later call replaces it.
            workspace.AttachCustomData<FilterData>(filterData);
        }
    }
}
