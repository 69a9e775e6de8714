namespace Melmedex.Fluent.Gui
{
    using System;
    using System.Reflection;
    using Melmedex.Core;
    using Melmedex.Core.Addins;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Events;
    using Melmedex.Core.Preference;
    using Melmedex.Core.Preference.Commands;
    using Melmedex.Fluent.Gui.Charts;
    using Melmedex.ParameterManager;
    using Melmedex.UI;
    using Melmedex.UI.Interfaces;
    using Melmedex.UI.Toolkit;
    using Melmedex.UI.Views;
    using Melmedex.UI.Workspaces;
    using global::Melviren.SceneGraph.Nodes;
    using global::Melviren.SceneGraph.View;

    /// <summary>
    /// Addins the GUI class of Fluent.
    /// </summary>
    public class Addin : AddinBase, IDefineGui, IEventObserver
    {
        /// <summary>
        /// The Fluent Workpage
        /// </summary>
        internal const string FluentWorkpage = "FluentWorkpage";

        /// <summary>The key the Fluent add-in opens its containers with.</summary>
        internal static readonly string containerKey = Melmedex.Fluent.Addin.containerKey;
        /// <summary>
        /// Container type string that marks a solution cell; tab contexts, schematic selections and
        /// the applicability evaluator are all matched against this exact value.
        /// </summary>
        private const string SubLayout = "Melmedex.Fluent.Addin:SolutionContainer";
        private const string DefaultSubLayout = "Default";

        /// <summary>
        /// Set only while ReadTranscriptData is polling, so HookTextLogFile does not start a second
        /// polling loop; it is static and shared across all workspaces.
        /// </summary>
        private static bool isInLoop = false;
        /// <summary>
        /// Transcript path read by the polling loop. HookTextLogFile declares a local of the same
        /// name, so this field is assigned only through the qualified Addin.filePath.
        /// </summary>
        private static string filePath = "";
        /// <summary>
        /// Second transcript path, built from the progress-files directory; its directory is also
        /// the one refreshed for result images.
        /// </summary>
        private static string filePath1 = "";

        private ViewRefreshedObserver _viewRefreshedObserver;

        private ApplicationAboutToExitObserver _applicationAboutToExitObserver;

        private static ImageLibrary images;

        /// <summary>
        /// Static and shared, so only the most recently hooked workspace's transcript control
        /// receives log updates.
        /// </summary>
        private static SolutionTranscriptControl monitor;
        private static SolutionResultImageControl imageMonitor;

        /// <summary>
        /// Loads the Fluent Addin GUI.
        /// </summary>
        /// <param name="context">The addin load context of Fluent.</param>
        public override void Load(AddinLoadContext context)
        {
            // Preferences are loaded before the ShowAdvancedSolverOptions event source is
            // requested on the next line.
            LoadPreferencesCommand.InvokeAndWait(context.CommandManager.RootContext, "FluentPreferences");

            context.PreferenceManager.GetPreferenceEventSource("ShowAdvancedSolverOptions").PreferenceValueChanged += AdvancedSolverOptionsChanged;

            // Evaluators are registered under container type keys, so the key string must match
            // the type carried by the container references.
            Melmedex.Utilities.Factory<IApplicabilityEvaluator>.RegisterType(typeof(SolutionApplicabilityEvaluator), SubLayout);

            Melmedex.Utilities.Factory<IApplicabilityEvaluator>.RegisterType(typeof(TGridCADImportOptApplicabilityEvaluator), "Melmedex.Fluent.Addin:TGridContainer");
        }

        delegate void ReadTextDataDel(global::Melmedex.Core.Commands.IQueryContext context, Melmedex.Fluent.Data.SetupData setup);

        internal static ImageLibrary Images
        {
            get
            {
                // Built lazily on first access; after that the same library is returned even if
                // the image folders change.
                if (images == null)
                {
                    images = new ImageLibrary();

                    // THIS IS HARDCODED FOLLOWING LICENSE GUI IMPLEMENTATION, IT IS NOT CLEAN BUT WORKS FOR NOW
                    string pathname = System.IO.Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
                    // The image folder is looked up relative to the assembly location. The first
                    // existing candidate of two and of three levels up is loaded.
                    var imagePath = pathname + "/../../Images";
                    if (!System.IO.Directory.Exists(imagePath))
                    {
                        imagePath = pathname + "/../../../Images";
                    }
                    if (System.IO.Directory.Exists(imagePath))
                    {
                        images.AddImagesFromDirectory(imagePath);
                    }
                    else
                    {
                        // When neither folder exists, the exception is thrown and the library is
                        // built again on the next access.
                        images = null;
                        throw new System.Exception();
                    }
                }

                return images;
            }
        }

        /// <summary>
        /// Handles the chart model event by marking the chart view dirty
        /// </summary>
        /// <param name="chartView">
        /// Input the chart view whose dirty flag needs to set to true
        /// </param>
        public static void ChartModelEventHandler(SceneGraphView chartView)
        {
            if (chartView == null)
            {
                return;
            }

            chartView.Dirty = true;
        }

        /// <summary>
        /// Returns System Name along with coordinates
        /// </summary>
        /// <param name="container">
        /// Input container reference
        /// </param>
        public static string SystemNameWithCoordinate(DataContainerReference container)
        {
            // The system's display text is read under a container read lock; the schematic view is
            // then asked for the coordinate, giving for example "A:Fluent" for coordinate "A" and
            // name "Fluent".
            var setupref = Utilities.GetSystemReferenceFromContainerReference(container, CurrentContext.AsQueryContext);
            string systemName;
            using (CurrentContext.AsQueryContext.ContainerReadLock(setupref.Container))
            {
                systemName = CurrentContext.AsQueryContext.Project.GetProperty(setupref, "DisplayText") as string;
            }

            ProjectSchematic.View.ProjectSchematicView propView =
            (ProjectSchematic.View.ProjectSchematicView)UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic", true);
            string systemCoord = ViewRefreshedObserver.GetSystemCoordForContainer(propView, container);

            return systemCoord + ":" + systemName;
        }

        /// <summary>
        /// Gets the Fluent Workspace tree model for the specified workspace.
        /// </summary>
        /// <param name="workspace">The work space specified to fetch the tree model.</param>
        /// <returns>Returns the Fluent Workspace tree model.</returns>
        internal static FluentTreeModel GetTreeModelForOutlineView(Workspace workspace)
        {
            if (workspace == null)
            {
                // A null workspace means the current workspace. The same rule holds for every Get,
                // Set and Remove helper below.
                return Workspace.GetCurrentCustomData<FluentTreeModel>(String.Empty);
            }

            return workspace.GetCustomData<FluentTreeModel>(String.Empty);
        }

        /// <summary>
        /// Sets the Fluent Workspace tree model for the specified workspace.
        /// </summary>
        /// <param name="workspace">The work space specified to set the tree model.</param>
        /// <param name="treeModel">The Fluent Work space tree model.</param>
        internal static void SetTreeModelForOutlineView(Workspace workspace, FluentTreeModel treeModel)
        {
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace(treeModel);
                return;
            }

            workspace.AttachCustomData(treeModel);
        }

        /// <summary>
        /// Removes the Fluent Workspace tree model from the specified workspace.
        /// </summary>
        /// <param name="workspace">The work space for which tree model has to be removed.</param>
        internal static void RemoveTreeModelForOutlineView(Workspace workspace)
        {
            // Removal is skipped when nothing is attached, so removing from a workspace without
            // this data is a no-op. The same rule holds for the other Remove helpers.
            FluentTreeModel treeModel = GetTreeModelForOutlineView(workspace);
            if (treeModel == null)
            {
                return;
            }

            if (workspace == null)
            {
                Workspace.RemoveCustomDataFromCurrentWorkspace<FluentTreeModel>();
                return;
            }

            workspace.RemoveCustomData<FluentTreeModel>();
        }

        /// <summary>
        /// Gets the Fluent Workspace Tree Table Adapter for the specified workspace.
        /// </summary>
        /// <param name="workspace">The work space specified to get the Tree Table Adapter.</param>
        /// <returns>Returns the Fluent Workspace Tree Table Adapter.</returns>
        internal static FluentTreeTableAdapter GetTreeAdapterForOutlineView(Workspace workspace)
        {
            if (workspace == null)
            {
                return Workspace.GetCurrentCustomData<FluentTreeTableAdapter>(String.Empty);
            }

            return workspace.GetCustomData<FluentTreeTableAdapter>(String.Empty);
        }

        /// <summary>
        /// Sets the Fluent Workspace Tree Table Adapter for the specified workspace.
        /// </summary>
        /// <param name="workspace">The work space specified to set the Tree Table Adapter.</param>
        /// <param name="treeAdapter">The Fluent Work space Tree Table Adapter.</param>
        internal static void SetTreeAdapterForOutlineView(Workspace workspace, FluentTreeTableAdapter treeAdapter)
        {
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace(treeAdapter);
                return;
            }

            workspace.AttachCustomData(treeAdapter);
        }

        /// <summary>
        /// Removes the Fluent Workspace Tree Table Adapter from the specified workspace.
        /// </summary>
        /// <param name="workspace">The work space for which Tree Table Adapter has to be removed.</param>
        internal static void RemoveTreeAdapterForOutlineView(Workspace workspace)
        {
            FluentTreeTableAdapter tableAdapter = GetTreeAdapterForOutlineView(workspace);
            if (tableAdapter == null)
            {
                return;
            }

            if (workspace == null)
            {
                Workspace.RemoveCustomDataFromCurrentWorkspace<FluentTreeTableAdapter>();
                return;
            }

            workspace.RemoveCustomData<FluentTreeTableAdapter>();
        }

        /// <summary>
        /// Gets the Fluent Workspace table model for the specified workspace.
        /// </summary>
        /// <param name="workspace">The work space specified to get the Table Model.</param>
        /// <returns>Returns the Fluent Workspace Table Model.</returns>
        internal static FluentPropertiesModel GetTableModelForPropertiesView(Workspace workspace)
        {
            if (workspace == null)
            {
                return Workspace.GetCurrentCustomData<FluentPropertiesModel>(String.Empty);
            }

            return workspace.GetCustomData<FluentPropertiesModel>(String.Empty);
        }

        /// <summary>
        /// Sets the Fluent Workspace table model for the specified workspace.
        /// </summary>
        /// <param name="workspace">The work space specified to set the Table Model.</param>
        /// <param name="tableModel">The Fluent Work space Table Model.</param>
        internal static void SetTableModelForPropertiesView(Workspace workspace, FluentPropertiesModel tableModel)
        {
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace(tableModel);
                return;
            }

            workspace.AttachCustomData(tableModel);
        }

        /// <summary>
        /// Removes the Fluent Workspace table model from the specified workspace.
        /// </summary>
        /// <param name="workspace">The work space for which table model has to be removed.</param>
        internal static void RemoveTableModelForPropertiesView(Workspace workspace)
        {
            FluentPropertiesModel tableModel = GetTableModelForPropertiesView(workspace);
            if (tableModel == null)
            {
                return;
            }

            if (workspace == null)
            {
                Workspace.RemoveCustomDataFromCurrentWorkspace<FluentPropertiesModel>();
                return;
            }

            workspace.RemoveCustomData<FluentPropertiesModel>();
        }

        /// <summary>
        /// Gets the Fluent Workspace Scene Graph Chart Model for the specified workspace.
        /// </summary>
        /// <param name="workspace">The work space specified to get the Scene Graph Chart Model.</param>
        /// <returns>Returns the Fluent Workspace Scene Graph Chart Model.</returns>
        internal static SceneGraphChartModel GetSceneGraphChartModel(Workspace workspace)
        {
            if (workspace == null)
            {
                return Workspace.GetCurrentCustomData<SceneGraphChartModel>(String.Empty);
            }

            return workspace.GetCustomData<SceneGraphChartModel>(String.Empty);
        }

        /// <summary>
        /// Sets the Fluent Workspace Scene Graph Chart Model for the specified workspace.
        /// </summary>
        /// <param name="workspace">The work space specified to set the Scene Graph Chart Model.</param>
        /// <param name="sceneGraphChartModel">The Fluent Work space Scene Graph Chart Model.</param>
        internal static void SetSceneGraphChartModel(Workspace workspace, SceneGraphChartModel sceneGraphChartModel)
        {
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace(sceneGraphChartModel);
                return;
            }

            workspace.AttachCustomData(sceneGraphChartModel);
        }

        /// <summary>
        /// Removes the Fluent Workspace Scene Graph Chart Model from the specified workspace.
        /// </summary>
        /// <param name="workspace">The work space for which Scene Graph Chart Model has to be removed.</param>
        internal static void RemoveSceneGraphChartModel(Workspace workspace)
        {
            SceneGraphChartModel sceneGraphChartModel = GetSceneGraphChartModel(workspace);
            if (sceneGraphChartModel == null)
            {
                return;
            }

            if (workspace == null)
            {
                Workspace.RemoveCustomDataFromCurrentWorkspace<SceneGraphChartModel>();
                return;
            }

            workspace.RemoveCustomData<SceneGraphChartModel>();
        }

        /// <summary>
        /// Provides the mechannism to get and read the Transcript text log file.
        /// </summary>
        /// <param name="workspace">Current workspace for which text log has to be read.</param>
        /// <param name="containerRef">The container reference.</param>
        public static void HookTextLogFile(Workspace workspace, DataContainerReference containerRef)
        {
            IQueryContext context = CurrentContext.AsQueryContext;

            SolutionTranscriptView tcontrol =
                (SolutionTranscriptView)workspace.GetView("Solution Information1", true);

            // Stores the control in the static field read by the background loop; hooking another
            // workspace redirects the loop to that control.
            monitor = (SolutionTranscriptControl)tcontrol.Control;

            string filePath = null;

            var containerObj =
                (DataObjectContainer)(CurrentContext.AsCommandContext.Project.GetContainerObject(containerRef, Melmedex.Fluent.Addin.containerKey));

            global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Fluent.Data.SolutionData> sData = containerObj.GetDataObjectsByType<Melmedex.Fluent.Data.SolutionData>();

            // Assumes the container holds at least one SolutionData; an empty collection throws
            // here.
            Melmedex.Fluent.Data.SolutionData solutionData = sData[0];

            Melmedex.Fluent.Data.SetupData setup = solutionData.GetSetupObject(context);

            var systemDirectoryName = ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, solutionData.Container.ContainerReference);

            var uiFluentPropertiesModel = GetTableModelForPropertiesView(workspace);
            string designPointString = uiFluentPropertiesModel.DesignPoint;

            // During an update the design point comes from the work directory name with its first
            // two characters removed, since "dp" is prefixed again below. For example "dp3"
            // becomes "3", giving "dp3".
            if (Melmedex.Fluent.Data.GlobalCommunicatorCache.isUpdateInProgress)
            {
                designPointString = context.Project.FileManager.DesignPointWorkDirectoryName;
                designPointString = designPointString.Remove(0, 2);
            }

            var designPointDir = CurrentContext.AsQueryContext.Project.FileManager.GetSystemDirectoryPath("dp" + designPointString, systemDirectoryName, false);

            string solutionDir = System.IO.Path.Combine(designPointDir, "Fluent");

            filePath = System.IO.Path.Combine(solutionDir, "Solution.trn");

            var designPoinParent = solutionData.GetProgreeFilesDir(context);

            var systemDirectory = ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, solutionData.Container.ContainerReference);
            // The lock uses the string currently held in the field, which is replaced inside the
            // block, so two callers may lock different objects.
            lock (Addin.filePath)
            {
                Addin.filePath = filePath;
                filePath1 = System.IO.Path.Combine(
                    designPoinParent,
                    "dp" + designPointString,
                    systemDirectory,
                    "Fluent",
                    "Solution.trn");
            }

            tcontrol.TabText = "Fluent Transcript : " + SystemNameWithCoordinate(solutionData.Container.ContainerReference);
            ReadTextDataDel solTranscript =
                new ReadTextDataDel(ReadTranscriptData);
            // The result image control is created only when a transcript path exists.
            // ReadTranscriptData uses imageMonitor on every pass.
            if (filePath != null && !filePath.Equals(""))
            {
                SolutionImageView imageView =
                (SolutionImageView)workspace.GetView("Solution Results", true);
                imageView.TabText = "Fluent Solution Image : " + SystemNameWithCoordinate(solutionData.Container.ContainerReference);
                imageMonitor = new SolutionResultImageControl();
            }

            // The loop runs on a thread-pool thread through the delegate's BeginInvoke; only one
            // loop is started while isInLoop is set.
            if ((false == isInLoop))
                solTranscript.BeginInvoke(context, setup, null, null);
        }

        /// <summary>
        /// Reads the transcript text log file.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="setup">The setup.</param>
        [global::System.Runtime.CompilerServices.MethodImpl(
         global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private static void ReadTranscriptData(
            IQueryContext context,
            Melmedex.Fluent.Data.SetupData setup)
        {
            // Synchronized makes concurrent calls queue on the Addin type lock; isInLoop keeps
            // HookTextLogFile from queuing more.
            isInLoop = true;
            bool wasEditorOpen = false;
            do
            {
                // We must keep trying to Subscribe until after we notice that the editor has opened.
                // If the editor is already open, then the transcript may exist.
                // Once the editor has transitioned from open to closed, then we may
                // stop; the loop keeps checking in case the editor was
                // opened and closed in between checks.
                if (!wasEditorOpen)
                    wasEditorOpen = setup.IsEditorOpen(context);
                // Polls once per second. The loop continues only while an update is in progress
                // and the editor is either not yet seen open or is still open.
                monitor.SubscribeToLog(filePath, filePath1);
                imageMonitor.RefreshImageView(System.IO.Path.GetDirectoryName(filePath1));
                System.Threading.Thread.Sleep(1000);
            } while (Melmedex.Fluent.Data.GlobalCommunicatorCache.isUpdateInProgress &&
                     (!wasEditorOpen || setup.IsEditorOpen(context)));
            isInLoop = false;
        }

        /// <summary>
        /// Un-hooks the transcript text log file.
        /// </summary>
        /// <param name="workspace">uniqueId to identify tab views.</param>
        public static void UnHookTextLogFile(Workspace workspace)
        {
            SolutionTranscriptView tcontrol = (SolutionTranscriptView)workspace.GetView("Solution Information1", false);
            if (tcontrol != null)
            {
                SolutionTranscriptControl monitor = (SolutionTranscriptControl)tcontrol.Control;
                monitor.Unsubscribe();
            }
        }

        /// <summary>
        /// Hooks the trees, views etc for server event on selecting the fluent system in the outline view.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        /// <param name="containerRef">The container reference.</param>
        internal static void StartEditing(Melmedex.UI.Workspaces.Workspace workspace, DataContainerReference containerRef)
        {
            FluentTreeModel treemod = GetTreeModelForOutlineView(workspace);
            FluentTreeTableAdapter treeAdapter = GetTreeAdapterForOutlineView(workspace);
            FluentPropertiesModel propMod = GetTableModelForPropertiesView(workspace);
            SceneGraphChartModel chartModel = GetSceneGraphChartModel(workspace);
            var containerRefInner = containerRef;

            if (treemod == null)
            {
                treemod = new FluentTreeModel();
                SetTreeModelForOutlineView(workspace, treemod);
            }

            // The container is rebound on every call, so reused models follow the newly selected
            // cell.
            treemod.ContainerReference = containerRefInner;

            if (propMod == null)
            {
                propMod = new FluentPropertiesModel();
                SetTableModelForPropertiesView(workspace, propMod);
            }

            if (treeAdapter == null)
            {
                treeAdapter = new FluentTreeTableAdapter();
                SetTreeAdapterForOutlineView(workspace, treeAdapter);
            }

            treeAdapter.TreeModel = treemod;
            treeAdapter.TreeContext = containerRefInner;

            if (chartModel == null)
            {
                chartModel = new SceneGraphChartModel();
                SetSceneGraphChartModel(workspace, chartModel);
            }

            // Outline View
            DataView view = workspace.GetView("Data", true) as DataView;
            treeAdapter.Label = "Solution Monitor";
            treeAdapter.View = view;

            if (view != null)
            {
                // The model is set when empty, replaced when it is a different adapter, and
                // otherwise observers are notified.
                if (view.Model == null)
                {
                    view.Model = treeAdapter;
                }
                else
                {
                    Melmedex.UI.Views.TreeTableAdapter tableAdapter = view.Model as Melmedex.UI.Views.TreeTableAdapter;
                    if (treeAdapter != tableAdapter)
                    {
                        view.Model = treeAdapter;
                    }
                    else
                    {
                        treemod.NotifyObservers(ViewModelEvent.UPDATE);
                    }
                }
            }

            // Properties View
            TableView tableView = workspace.GetView("Property", true) as TableView;
            propMod.View = tableView as PropertyView;
            if (tableView != null)
            {
                // Binding a new model also turns on group processing; when the same model is
                // already bound, only a refresh is sent.
                if (tableView.TableModel != propMod)
                {
                    tableView.TableModel = propMod;
                    tableView.ProcessGroups = true;
                }
                else
                {
                    propMod.NotifyObservers(ViewModelEvent.UPDATE);
                }
            }

            // SceneGraph View
            SceneGraphView chartView = (SceneGraphView)workspace.GetView("GraphScene", true);

            if (chartView != null)
            {
                // The view is bound to the chart model's viewport before the container and view
                // are assigned to the model.
                chartView.Bind = chartModel.Viewport;
                chartModel.Container = containerRefInner;
                chartModel.View = chartView;

                if (chartModel.Chart != null)
                {
                    // Refreshing existing charts needs the base design point on the properties
                    // model first.
                    propMod.DesignPoint = Melmedex.ParameterManager.Queries.GetBaseDesignPointQuery.InvokeAndWait().BaseName;
                    propMod.NotifyObservers(ViewModelEvent.UPDATE);

                    DataObjectContainer container = (DataObjectContainer)CurrentContext.AsCommandContext.Project.GetContainerObject(containerRefInner, Melmedex.Fluent.Addin.containerKey);

                    global::System.Collections.ObjectModel.ReadOnlyCollection<Melmedex.Fluent.Data.ConvergenceChartEntity> charts = container.GetDataObjectsByType<Melmedex.Fluent.Data.ConvergenceChartEntity>();

                    foreach (Melmedex.Fluent.Data.ConvergenceChartEntity convergenceChart in charts)
                    {
                        // Charts are refreshed only when an event listener already exists, which
                        // is after StartEventListening has run once.
                        if (treeAdapter.EventMonitor != null)
                        {
                            treeAdapter.EventMonitor.RefreshCharts(workspace, containerRefInner, convergenceChart);
                        }
                    }
                }

                {
                    var queryContext = CurrentContext.AsQueryContext;
                    {
                        var container = (DataObjectContainer)queryContext.Project.GetContainerObject(containerRefInner, Melmedex.Fluent.Addin.containerKey);
                        // The default scene chart is attached on every edit, whether or not a
                        // chart already existed.
                        chartModel.AttachDefaultSceneChart(queryContext, container);
                    }
                }
            }

            // The transcript is hooked before event listening starts, and this needs the
            // properties model set up above.
            HookTextLogFile(workspace, containerRefInner);
            //add a workspace event listener
            StartEventListening(workspace);
        }

        /// <summary>
        /// Ends the editing.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        private static void EndEditing(Workspace workspace)
        {
            if (workspace == null)
            {
                return;
            }

            // Listening stops first, so events no longer arrive while the views are being
            // unhooked.
            EndEventListening(workspace);

            FluentTreeModel treeModel = GetTreeModelForOutlineView(workspace);
            DataView view = workspace.GetView("Data", true) as DataView;
            if (view != null && view.Model != null && treeModel != null)
            {
                FluentTreeTableAdapter adapter = view.Model as FluentTreeTableAdapter;
                // The outline is unhooked only when it still shows this workspace's tree model, so
                // views bound to other models are left alone.
                if (adapter != null && adapter.TreeModel == treeModel)
                {
                    FluentTreeTableAdapter tableAdapter = GetTreeAdapterForOutlineView(workspace);

                    view.UnhookViewModel(tableAdapter);
                }
            }

            TableView tableView = workspace.GetView("Property", true) as TableView;
            if (tableView != null)
            {
                FluentPropertiesModel tableModel = GetTableModelForPropertiesView(workspace);
                if (tableModel != null && tableView.TableModel == tableModel)
                {
                    tableView.UnhookViewModel(tableModel);
                }
            }

            UnHookTextLogFile(workspace);
        }

        /// <summary>
        /// Starts the event listening.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        private static void StartEventListening(Workspace workspace)
        {
            FluentTreeTableAdapter treeAdapter = GetTreeAdapterForOutlineView(workspace);

            // The listener is created once per adapter and is subscribed only if it is not already
            // subscribed, so repeated StartEditing calls do not register it twice.
            if (treeAdapter.EventMonitor == null)
            {
                treeAdapter.EventMonitor = new FluentEventListener(treeAdapter);
            }

            if (!UIManager.Instance.EventManager.IsObserverSubscribed(treeAdapter.EventMonitor, treeAdapter.EventMonitor))
            {
                UIManager.Instance.EventManager.Subscribe(treeAdapter.EventMonitor, treeAdapter.EventMonitor);
            }

            if (treeAdapter.ChartVariableContextMenu == null)
            {
                treeAdapter.ChartVariableContextMenu = new CreateChartVariableContextMenu(treeAdapter);
            }

            // Context menu events are hooked on every call, and unhooked through DisconnectEvents
            // in EndEventListening.
            treeAdapter.ChartVariableContextMenu.HookContextMenuEvents();
        }

        /// <summary>
        /// Ends the event listening.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        private static void EndEventListening(Workspace workspace)
        {
            FluentTreeTableAdapter treeAdapter = GetTreeAdapterForOutlineView(workspace);
            if (treeAdapter == null)
            {
                return;
            }

            if (treeAdapter.EventMonitor != null)
            {
                if (UIManager.Instance.EventManager.IsObserverSubscribed(treeAdapter.EventMonitor, treeAdapter.EventMonitor))
                {
                    UIManager.Instance.EventManager.Unsubscribe(treeAdapter.EventMonitor);
                }
            }

            if (treeAdapter.ChartVariableContextMenu != null)
            {
                treeAdapter.ChartVariableContextMenu.DisconnectEvents();
            }
        }
        #region Layouts

        private static void HandleActiveLayoutChangedEvent(IEvent eventInformation)
        {
            if ("LayoutChanged" != eventInformation.Name)
            {
                return;
            }

            ActiveLayoutChangedEvent layoutEvent = eventInformation as ActiveLayoutChangedEvent;

            if (layoutEvent == null)
            {
                return;
            }

            Workspace workspace = layoutEvent.ActiveWorkspace;

            if (workspace == null)
            {
                return;
            }

            // Both branches end editing, so any layout change detaches the views; editing starts
            // again only through a tab context change.
            if (layoutEvent.NewLayout != FluentWorkpage)
            {
                EndEditing(workspace);
            }
            else
            {
                EndEditing(workspace);
            }
        }
        #endregion  // Layouts

        #region ActiveContainer
        /// <summary>
        /// Handles the active tab context changed event.
        /// </summary>
        /// <param name="eventInformation">The event information.</param>
        private static void HandleActiveTabContextChangedEvent(IEvent eventInformation)
        {
            if ("TabContextChanged" != eventInformation.Name)
            {
                return;
            }

            ActiveTabContextChangedEvent tabContextChangedEvent = eventInformation as ActiveTabContextChangedEvent;

            if (tabContextChangedEvent == null)
            {
                return;
            }

            TabContext tabContextNew = tabContextChangedEvent.Current;

            if (tabContextNew == null || tabContextChangedEvent.View == null)
            {
                return;
            }

            DataContainerReference containerRefNew = tabContextNew.Source as DataContainerReference;

            if (containerRefNew == null)
            {
                return;
            }

            // Editing starts only for solution cells opened in the Fluent workpage layout.
            if (containerRefNew.Type != SubLayout)
            {
                return;
            }

            if (tabContextNew.AssociatedLayout != FluentWorkpage)
            {
                return;
            }

            StartEditing(tabContextNew.Workspace, containerRefNew);
        }

        #endregion

        #region Events

        /// <summary>
        /// Handles the workspace about to close event.
        /// </summary>
        /// <param name="eventInformation">The event information.</param>
        private static void HandleWorkspaceAboutToCloseEvent(IEvent eventInformation)
        {
            if ("WorkspaceAboutToClose" == eventInformation.Name)
            {
                Workspace workspace = eventInformation.GetData("Workspace") as Workspace;
                if (workspace == null)
                {
                    return;
                }

                // Views are unhooked before the attached data is removed, because EndEditing looks
                // that data up.
                EndEditing(workspace);

                //Remove workspace specific data from workspace
                RemoveWorkspaceSpecificData(workspace);
            }
        }

        private static void HandleActiveTabContextAboutToCloseEvent(IEvent eventInfo)
        {
            // The name is compared literally, so it must match the event name the framework
            // raises.
            if ("TabContextClolsed" == eventInfo.Name)
            {
                TabContextAboutToCloseEvent tabContexAboutToCloseEventt = eventInfo as TabContextAboutToCloseEvent;

                if (tabContexAboutToCloseEventt == null)
                {
                    return;
                }
                TabContext tabContextNew = tabContexAboutToCloseEventt.Tab;

                DataContainerReference containerRefOld = tabContextNew.Source as DataContainerReference;

                if (containerRefOld != null)
                {
                    if (containerRefOld.Type == SubLayout)
                    {
                        // Clearing the static reference keeps chart commands from acting on a
                        // closed solution cell.
                        ShowConvergenveChart.SolContRef = null;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the workspace specific data.
        /// </summary>
        /// <param name="workspace">The workspace.</param>
        private static void RemoveWorkspaceSpecificData(Workspace workspace)
        {
            RemoveTreeModelForOutlineView(workspace);

            RemoveTreeAdapterForOutlineView(workspace);

            RemoveTableModelForPropertiesView(workspace);

            RemoveSceneGraphChartModel(workspace);
        }

        #endregion

        /// <summary>
        /// Refreshes the property view only when the application is interactive and a solution cell
        /// is selected in the schematic.
        /// </summary>
        private void AdvancedSolverOptionsChanged(object sender, PreferenceValueChangedEventArgs e)
        {
            if (!UIManager.IsRunningInteractively)
            {
                return;
            }

            UIManager uiMan = UIManager.Instance;
            if (uiMan == null)
            {
                return;
            }

            var workspace = uiMan.GetActiveWorkspace();
            if (workspace == null)
            {
                return;
            }

            var schematicView = workspace.GetView("ProjectSchematic", true);
            if (schematicView == null)
            {
                return;
            }

            // Check if a selection is active for a solution cell
            bool isSelectedContainerSetup = false;
            var selection = schematicView.GetSelection<DataContainerReference>();
            foreach (var dataItem in selection)
            {
                if (dataItem.Type == SubLayout)
                {
                    isSelectedContainerSetup = true;
                    break;
                }
            }

            if (!isSelectedContainerSetup)
            {
                return;
            }
            {
                var propertyView = workspace.GetView("Property", true);
                if (propertyView == null)
                {
                    return;
                }

                // propertyView.Model is used without a null check.
                propertyView.Model.NotifyObservers(new ViewModelEvent(ViewModelEvent.UPDATE, propertyView.Model.ToString()));
            }
        }

        /// <summary>
        /// Unloads the specified addin load context.
        /// </summary>
        /// <param name="context">The addin load context.</param>
        public override void Unload(AddinUnloadContext context)
        {
        }

        /// <summary>
        /// Defines the GUI of the Fluent addin.
        /// </summary>
        /// <param name="context">The GUI define context.</param>
        public void Load(GuiDefineContext context)
        {
            // The view-refresh observer is subscribed only once, but the exit observer is created
            // and subscribed again each time this runs.
            if (_viewRefreshedObserver == null)
            {
                _viewRefreshedObserver = new ViewRefreshedObserver();
                UIManager.Instance.EventManager.Subscribe(_viewRefreshedObserver, _viewRefreshedObserver);
            }

            _applicationAboutToExitObserver = new ApplicationAboutToExitObserver();
            UIManager.Instance.EventManager.Subscribe(_applicationAboutToExitObserver, _applicationAboutToExitObserver);

            UIManager.Instance.EventManager.Subscribe(this);

            context.RegisterAllFromExecutingAssembly();

            string imagePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/../../../Images";

            context.RegisterImageDirectory(imagePath);
        }

        /// <summary>
        /// Receives the specified event information.
        /// </summary>
        /// <param name="eventInformation">The event information.</param>
        public void Receive(IEvent eventInformation)
        {
            // Every event is passed to all handlers; each handler checks the event name itself.
            HandleActiveLayoutChangedEvent(eventInformation);
            HandleActiveTabContextChangedEvent(eventInformation);
            HandleWorkspaceAboutToCloseEvent(eventInformation);
            HandleActiveTabContextAboutToCloseEvent(eventInformation);
            if (eventInformation.Name == "WorkspaceCreated")
            {
                Workspace workspace = eventInformation.GetData("Workspace") as Workspace;
                if (workspace != null)
                {
                    // Creates the transcript and results views that HookTextLogFile later looks up
                    // by these names.
                    workspace.CreateCustomerView(FluentWorkpage, "Solution Information1");
                    workspace.CreateCustomerView(FluentWorkpage, "Solution Results");
                }
            }
        }
    }
}
