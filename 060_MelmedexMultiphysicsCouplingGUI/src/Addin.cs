/*
 * Connects the multiphysics coupling add-in to the host UI. It registers GUI resources and event
 * handlers at load time, then routes host events through Receive and the framework handlers to
 * start or end an editing session for each workspace. StartEditing binds tree, detail, chart and
 * solution-log models into the workspace's "Data", "Property", chart and "Solution Information"
 * views, and stores those models in the workspace as custom data. EndEditing unbinds them, and
 * closing a workspace also drops the stored models. Design-point changes, updates that complete or
 * fail, and renamed systems each refresh the affected workspaces. One scene view is built for the
 * whole process when the first "ASim" workspace appears.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using Melviren.SceneGraph;
using Melviren.SceneGraph.View;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.MultiphysicsCoupling.Core;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.MultiphysicsCoupling.Core.Commands;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.GUI.Chart;
using Melmedex.MultiphysicsCoupling.GUI.Models;
using Melmedex.ProjectSchematic.Events;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;

using Point = Melmedex.UI.Toolkit.Drawing.Point;
using Size = Melmedex.UI.Toolkit.Drawing.Size;

namespace Melmedex.MultiphysicsCoupling.GUI
{
    /// <summary>
    /// Class that defines all resources needed to load the Melmedex.MultiphysicsCoupling.GUI Add-In.
    /// </summary>
    public class Addin : AddinBase, IDefineGui, IEventObserver
    {
        /// <summary>
        /// Layout name for the coupling workpage. Handlers compare it with a tab's AssociatedLayout
        /// or a new layout name to decide whether a tab or workspace belongs to this add-in.
        /// </summary>
        internal const String SystemCouplingWorkpage = "SystemCouplingWorkpage";

        /// <summary>
        /// Container type strings. GetCouplingContainer compares them with
        /// project.GetContainerType, and the tab handlers compare SubLayoutSetup with
        /// DataContainerReference.Type, so only Setup-typed tab sources start or end editing.
        /// </summary>
        internal const String SubLayoutSetup = "Melmedex.MultiphysicsCoupling.Core.Addin:Setup";
        internal const String SubLayoutSolution = "Melmedex.MultiphysicsCoupling.Core.Addin:Solution";
        internal const String DefaultSubLayout = "Default";

        /// <summary>
        /// Serves as the scene view's name and tab text, and is also one of the view names given to
        /// CreateWorkpage, so the workpage includes the scene view registered under this name.
        /// </summary>
        internal static String RootSceneViewName = "SystemCoupling.Scene";
        /// <summary>
        /// Static, so one scene view is shared by the whole process. While it is non-null, Receive
        /// builds no further scene view for later "ASim" workspaces.
        /// </summary>
        private static SceneGraphView rootsceneview = null;
        private const String WorkBenchWorkSpaceName = "ASim";
        private const String ActivateLayoutOwner = "SystemCoupling";

        private static ImageLibrary images = null;
        /// <summary>
        /// Set only by the "ApplicationAboutToExit" event and passed to DisposeSceneView, which
        /// releases the scene view only when this is true.
        /// </summary>
        private bool applicationAboutToExit = false;
        
        /// <summary>
        /// Static flag that is true from the Postprocess stage of an update-all-design-points
        /// action until that same action reports success or failure.
        /// </summary>
        private static bool isDesignPointUpdating = false;

        /// <summary>
        /// Action id of the update-all run being tracked. Only a Successful or Failure state
        /// carrying this id clears the flag and triggers a refresh.
        /// </summary>
        private ActionId dpeventactionid;

        /// <summary>
        /// IDefineGui.Load method
        /// </summary>
        /// <param name="context">provides access to the GUI define commands.</param>
        public void Load(GuiDefineContext context)
        {
            try
            {
                System.Console.WriteLine("Melmedex.MultiphysicsCoupling.GUI: IDefineGui.Load Started");

                // Registers every GUI definition in this assembly plus the Images folder under the
                // add-ins base directory. Subscribing this instance to the UI event manager is
                // what makes the host call Receive.
                context.RegisterAllFromExecutingAssembly();
                String imagesDirectory = Path.Combine(PathHelper.AddinsBaseDirectory, "Images");
                context.RegisterImageDirectory(imagesDirectory);

                UIManager.Instance.EventManager.Subscribe(this);

                System.Console.WriteLine("Melmedex.MultiphysicsCoupling.GUI: IDefineGui.Load Finished");
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Melmedex.MultiphysicsCoupling.GUI: IDefineGui.Load threw an exception \n" + e);
                // The exception is logged and then rethrown, so the host still sees that the GUI
                // load failed.
                throw;
            }
        }

        /// <summary>
        /// AddinBase.Load method
        /// </summary>
        /// <param name="context">The Add-In load context.</param>
        public override void Load(AddinLoadContext context)
        {
            try
            {
                System.Console.WriteLine("Melviren.MultiphysicsCoupling.GUI: Load Started");

                //  Load translation file
                TranslationFile.LoadTranslation("Addins/MultiphysicsCoupling");

                // start listening for entity modified event to update tab titles
                FrameworkEvents.Instance.EntityModified += InstanceEntityModified;

                // Two design-point hooks are wired. DesignPointChanged refreshes at once through
                // HandleDesignPointChangedEvent, while the Update source lets
                // HandleDesingPointUpdateEvent wait for a whole update-all run to finish.
                FrameworkEvents.Instance.DesignPointChanged += HandleDesignPointChangedEvent;

                DesignPointEventSource.GetEventSource().Update += HandleDesingPointUpdateEvent;

                System.Console.WriteLine("Melviren.MultiphysicsCoupling.GUI: Load Finished");
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Melviren.MultiphysicsCoupling.GUI: Load threw an exception \n" + e);
                throw;
            }
        }

        /// <summary>
        /// AddinBase.Unload method
        /// </summary>
        /// <param name="context">The AddIn unload context</param>
        public override void Unload(AddinUnloadContext context)
        {
            try
            {
                System.Console.WriteLine("Melviren.MultiphysicsCoupling.GUI: Unload Started");

                // remove entity modified and design point listeners
                FrameworkEvents.Instance.EntityModified -= InstanceEntityModified;
                // Removes the same three handlers that Load added. Because two of them are
                // instance methods, removal only matches when it runs on the same add-in instance
                // that subscribed.
                DesignPointEventSource.GetEventSource().Update -= HandleDesingPointUpdateEvent;
                FrameworkEvents.Instance.DesignPointChanged -= HandleDesignPointChangedEvent;
                
                System.Console.WriteLine("Melviren.MultiphysicsCoupling.GUI: Unload Finished");
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Melviren.MultiphysicsCoupling.GUI: Unload threw an exception \n" + e);
                throw;
            }
        }

        /// <summary>
        /// Event notification entry point
        /// </summary>
        /// <param name="eventInformation">Holds information about the event that occured</param>
        public void Receive(IEvent eventInformation)
        {
            // Each helper checks the event name, or the topic for the solution reset, and returns
            // early otherwise, so all five run for every event before the branch chain below. For
            // "WorkspaceAboutToClose", editing therefore ends and the workspace data is removed
            // before the scene-view branch runs.
            HandleActiveLayoutChangedEvent(eventInformation);
            HandleActiveTabContextChangedEvent(eventInformation);
            HandleWorkspaceAboutToCloseEvent(eventInformation);
            HandleViewCoordinateMapChanged(eventInformation);
            HandleScSolutionResetEvent(eventInformation);

            if (eventInformation.Name == "WorkspaceCreated")
            {
                Workspace workspace = eventInformation.GetData("Workspace") as Workspace;
                // Only a workspace named "ASim" qualifies, and only while no scene view exists
                // yet. Because rootsceneview is static, a second "ASim" workspace opened later
                // gets no scene view of its own.
                if (workspace != null && workspace.Name == WorkBenchWorkSpaceName && rootsceneview == null)
                {
                    //construct scene view
                    rootsceneview = ConstructSceneView(workspace, RootSceneViewName);
                    // Creates the "Solution Information" view under the coupling workpage id.
                    // HookTextLogFile and UnHookTextLogFile later look this view up by the same
                    // name.
                    workspace.CreateCustomerView(Addin.SystemCouplingWorkpage, "Solution Information");
                }
            }
            else if (eventInformation.Name == "WorkspaceAboutToClose")
            {
                Workspace workspace = eventInformation.GetData("Workspace") as Workspace;
                // DisposeSceneView clears rootsceneview only when applicationAboutToExit is true.
                // On an ordinary close the reference stays set, so a later "ASim" workspace does
                // not rebuild the scene view.
                if (workspace != null && workspace.Name == WorkBenchWorkSpaceName && rootsceneview != null)
                {
                    //deconstruct scene view
                    DisposeSceneView(this.applicationAboutToExit, ref rootsceneview);
                }
            }
            else if(eventInformation.Name == "ApplicationAboutToExit")
            {
                this.applicationAboutToExit = true;
            }
            else if(eventInformation.Name == "AddinMonitorFilesUpdated")
            {
                // Passes the whole event to the solution-information updater, which refreshes the
                // coupling log from the monitored files.
                MultiphysicsCoupling.GUI.RSM.UpdateSolutionInformation.UpdateSystemCouplingLog(eventInformation);
            }
            else if (eventInformation.Name == "UpdateCompleted" || eventInformation.Name == "UpdateFailed")
            {
                // Reconnects the solution log in every coupling workspace whether the update
                // succeeded or failed.
                RefreshSolutionInformationView();
            }
        }

        /// <summary>
        /// Update the input UI to show the passed in container and if it is already in view update the title...
        /// </summary>
        internal static void RefreshWorkspace(Workspace workspace, DataContainerReference containerRef)
        {
            // Two paths follow. Either an existing coupling tab for the Setup container is
            // re-pointed and activated, or the workpage is activated, which can create the tab,
            // and the tab is then adjusted. The direct cast returns null when the workspace has no
            // "TabContext" view, and in that case only the second path runs, without any tab
            // fix-up.
            TabContextView tabContextView = (TabContextView)workspace.GetView("TabContext");
            DataContainerReference setupContainerRef = CommandUtilities.GetOtherCouplingContainer(containerRef, "Setup");

            TabContext tabContext = null;
            bool createNewTab = false;
            if (tabContextView != null)
            {
                // Tabs are looked up by the Setup reference even when a Solution reference was
                // passed, so both kinds of reference lead to the same tab.
                tabContext = TabHelper.FindSCTab(workspace, setupContainerRef);
                if (tabContext != null)
                {
                    // Coordinate is no longer needed in the TabContext.
                    tabContext.ShowCoordinate = false;

                    // updating the tabContext's source must occur before activating the tab
                    tabContext.Source = setupContainerRef;
                    // The auto-rename exclusion is set on both paths so the title written by
                    // TabHelper.UpdateTabTitle is not replaced by automatic renaming.
                    tabContext["TabContext.ExcludeFromAutoRename"] = true;
                    tabContextView.ActivateTab(tabContext.Name);
                    // Despite its name, createNewTab is true here when an existing tab was reused,
                    // and that skips the workpage activation below.
                    createNewTab = true; // didn't create new tab but activated old one
                }
            }

            if (!createNewTab)
            {
                // The workpage is defined once with five views, including the scene view and
                // "Solution Information". Later calls only activate it.
                if (!Workspace.WorkpageExists(Addin.SystemCouplingWorkpage))
                {
                    List<String> views = new List<String> { "Data", "Property", "SidebarHelp", Addin.RootSceneViewName, "Solution Information" };
                    Workspace.CreateWorkpage(Addin.SystemCouplingWorkpage, views);
                }

                // This will create the TabContext with the Coordinate still set. This
                // needs to be removed if it is a new tab.
                Workspace.ActivateWorkpage(Addin.SystemCouplingWorkpage, setupContainerRef, ActivateLayoutOwner);

                if (tabContextView != null)
                {
                    // A second lookup is needed because ActivateWorkpage may just have created the
                    // tab. The title is refreshed only on this path, since a reused tab keeps its
                    // title.
                    tabContext = TabHelper.FindSCTab(workspace, setupContainerRef);
                    if (tabContext != null)
                    {
                        // Coordinate is no longer needed in the TabContext.
                        tabContext.ShowCoordinate = false;

                        tabContext["TabContext.ExcludeFromAutoRename"] = true;
                        TabHelper.UpdateTabTitle(workspace, setupContainerRef, tabContextView, tabContext);
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for GUI operations. It takes the workspace from the operation context and
        /// refreshes the tab and workpage for the container.
        /// </summary>
        internal static void EditContainer(GuiOperationContext context, DataContainerReference containerRef)
        {
            Workspace workspace = context.Workspace;
            RefreshWorkspace(workspace, containerRef);
        }

        /// <summary>
        /// A null workspace means the current workspace, in all three flag helpers. The flag is
        /// stored under the key "SystemCoupling.InSCWorkspace", and GetInSCWorkSpace reads it back
        /// as a bool.
        /// </summary>
        internal static void SetInSCWorkSpace(Workspace workspace, bool value)
        {
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace("SystemCoupling.InSCWorkspace", value);
            }
            else
            {
                workspace.AttachCustomData("SystemCoupling.InSCWorkspace", value);
            }
        }

        internal static bool GetInSCWorkSpace(Workspace workspace)
        {
            if (workspace == null)
            {
                return Workspace.GetCurrentCustomData<bool>("SystemCoupling.InSCWorkspace");
            }
            return workspace.GetCustomData<bool>("SystemCoupling.InSCWorkspace");
        }

        internal static void RemoveInSCWorkSpace(Workspace workspace)
        {
            if (workspace == null)
            {
                Workspace.RemoveCustomDataFromCurrentWorkspace("SystemCoupling.InSCWorkspace");
            }
            else
            {
                workspace.RemoveCustomData("SystemCoupling.InSCWorkspace");
            }
        }

        /// <summary>
        /// The mediator, the event listener and the chart model are attached by type and read with
        /// string.Empty as the key. The same rule applies: null means the current workspace.
        /// </summary>
        internal static CreateChartVariableContextMenuMediator GetChartVariableContextMenuMediator(Workspace workspace)
        {
            return workspace != null
                ? workspace.GetCustomData<CreateChartVariableContextMenuMediator>(string.Empty)
                : Workspace.GetCurrentCustomData<CreateChartVariableContextMenuMediator>(string.Empty);
        }

        internal static void SetChartVariableContextMenuMediator(Workspace workspace,
            CreateChartVariableContextMenuMediator chartVariableContextMenuMediator)
        {
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace(chartVariableContextMenuMediator);
            }
            else
            {
                workspace.AttachCustomData(chartVariableContextMenuMediator);
            }
        }

        /// <summary>
        /// Reads the mediator first and returns when none is attached, so removal is only attempted
        /// for data that exists.
        /// </summary>
        internal static void RemoveCreateChartVariableContextMenuMediator(Workspace workspace)
        {
            CreateChartVariableContextMenuMediator chartContextMenuMediator =
                GetChartVariableContextMenuMediator(workspace);
            if (chartContextMenuMediator == null)
            {
                return;
            }

            if (workspace == null)
            {
                Workspace.RemoveCustomDataFromCurrentWorkspace<CreateChartVariableContextMenuMediator>();
            }
            else
            {
                workspace.RemoveCustomData<CreateChartVariableContextMenuMediator>();
            }
        }

        internal static SCEventListener GetSCEventListener(Workspace workspace)
        {
            return workspace != null
                ? workspace.GetCustomData<SCEventListener>(string.Empty)
                : Workspace.GetCurrentCustomData<SCEventListener>(string.Empty);
        }

        internal static void SetSCEventListener(Workspace workspace, SCEventListener eventListener)
        {
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace(eventListener);
            }
            else
            {
                workspace.AttachCustomData(eventListener);
            }
        }

        /// <summary>
        /// Same pattern as the mediator removal: nothing happens when no listener is stored for the
        /// workspace.
        /// </summary>
        internal static void RemoveSCEventListener(Workspace workspace)
        {
            SCEventListener sceventListener = GetSCEventListener(workspace);
            if (sceventListener == null)
            {
                return;
            }

            if (workspace == null)
            {
                Workspace.RemoveCustomDataFromCurrentWorkspace<SCEventListener>();
            }
            else
            {
                workspace.RemoveCustomData<SCEventListener>();
            }
        }

        internal static ChartModel GetChartModel(Workspace workspace)
        {
            return workspace != null
                ? workspace.GetCustomData<ChartModel>(string.Empty)
                : Workspace.GetCurrentCustomData<ChartModel>(string.Empty);
        }

        internal static void SetChartModel(Workspace workspace, ChartModel chartModel)
        {
            if (workspace == null)
            {
                Workspace.AttachCustomDataToCurrentWorkspace(chartModel);
            }
            else
            {
                workspace.AttachCustomData(chartModel);
            }
        }

        /// <summary>
        /// Same pattern again: the chart model is removed only when one is attached.
        /// </summary>
        internal static void RemoveChartModel(Workspace workspace)
        {
            ChartModel chartModel = GetChartModel(workspace);
            if (chartModel == null)
            {
                return;
            }

            if (workspace == null)
            {
                Workspace.RemoveCustomDataFromCurrentWorkspace<ChartModel>();
            }
            else
            {
                workspace.RemoveCustomData<ChartModel>();
            }
        }

        /// <summary>
        /// Read-only view of the static update-all flag kept by HandleDesingPointUpdateEvent.
        /// </summary>
        internal static bool IsDesignPointUpdating
        {
            get { return isDesignPointUpdating; }
        }

        internal static ImageLibrary Images
        {
            get
            {
                // Built lazily on first read. Paths are resolved relative to the folder holding
                // this assembly, so for an assembly in R/a/b, "../../Images" resolves to R/Images
                // and "../../../Images" resolves one level higher.
                if (images == null)
                {
                    images = new ImageLibrary();
                    String entried = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
                    String imagePath = entried + "/../../Images";
                    if (!Directory.Exists(imagePath))
                    {
                        imagePath = entried + "/../../../Images";                    
                    }
                    if (Directory.Exists(imagePath))
                    {
                        images.AddImagesFromDirectory(imagePath);
                    }

                    // This throws only when neither folder exists. Images is left as a non-null
                    // library, so later reads return it without trying again.
                    String imagePath2 = entried + "/../../../Images";
                    if (Directory.Exists(imagePath2))
                    {
                        images.AddImagesFromDirectory(imagePath2);
                    }
                    else if (!Directory.Exists(imagePath))
                    {
                        throw new Exception();
                    }
                }
                
                return images;
            }
        }

        /// <summary>
        ///     Determines if the Setup container is currently selected in the uiComponent
        /// </summary>
        /// <param name="view">The view in which to look for a selection</param>
        /// <param name="project">The project associated with the selection</param>
        /// <returns><c>true</c> If the system container is selected; otherwise <c>false</c></returns>
        internal static Boolean IsSetupComponentSelected(View view, IReadDataModel project)
        {
            // True only when the single UI selection is a container whose project type equals
            // SubLayoutSetup. A selected Solution container gives false here and true in
            // IsSolutionComponentSelected.
            return (GetCouplingContainer(view, project, SubLayoutSetup) != null);
        }

        /// <summary>
        /// Determines if the Solution container is currently selected in the uiComponent
        /// </summary>
        /// <param name="view">The view in which to look for a selection</param>
        /// <param name="project">The project associated with the selection</param>
        /// <returns><c>true</c> If the system container is selected; otherwise <c>false</c></returns>
        internal static Boolean IsSolutionComponentSelected(View view, IReadDataModel project)
        {
            return (GetCouplingContainer(view, project, SubLayoutSolution) != null);
        }

        /// <summary>
        ///     Get the coupling container if one is selected in the specified uiComponent. Will only return it if the container is also the
        ///     passed scContainerType.
        /// </summary>
        /// <param name="view">The view in which to look for a selection</param>
        /// <param name="scContainerType">The type of container that is a valid selection.</param>
        /// <param name="project">The project associated with the selection</param>
        /// <returns>the data container reference if something is selected, otherwise null</returns>
        internal static DataContainerReference GetCouplingContainer(View view, IReadDataModel project,
            String scContainerType)
        {
            // When the selection lookup gives null, or the container's type differs from
            // scContainerType, the result is null. For example, a Setup container checked against
            // SubLayoutSolution returns null.
            var container = view.GetSingleUISelection<DataContainerReference>();
            if (container != null && project.GetContainerType(container) == scContainerType)
            {
                return container;
            }

            return null;
        }

        /// <summary>
        /// Deal with updating our UI tables to reflect the desired SC OR and starting to edit said OR as necessary.
        /// </summary>
        internal static void StartEditing(Workspace workspace, DataContainerReference containerRef)
        {
            //  set basic container reference + table information
            containerRef = CommandUtilities.GetOtherCouplingContainer(containerRef, "Setup");

            // The tree model and table adapter are stored per workspace and created on first use.
            // The adapter is linked to its tree model only when it is constructed.
            SCTreeTableAdapter tableAdapter = SCTreeTableAdapter.GetSCTreeTableAdapter(workspace);
            SCTreeModel treeModel = SCTreeModel.GetSCTreeModel(workspace);
            if (tableAdapter == null)
            {
                if (treeModel == null)
                {
                    treeModel = new SCTreeModel();
                    SCTreeModel.SetSCTreeModel(workspace, treeModel);
                }
                tableAdapter = new SCTreeTableAdapter(){TreeModel = treeModel};
                SCTreeTableAdapter.SetSCTreeTableAdapter(workspace, tableAdapter);
            }
            // Both objects are re-pointed to the Setup container on every call, including when
            // they were created earlier.
            tableAdapter.TreeContext = containerRef;
            treeModel.ContainerReference = containerRef;

            // point the data table to our wonderful new table model
            TableView outlineView = workspace.GetView("Data", true) as TableView;

            if (outlineView != null)
            {
                // The adapter learns its view before binding. If the view already holds this
                // adapter, observers are told to UPDATE; otherwise assigning TableModel binds the
                // adapter to the view.
                tableAdapter.View = outlineView;

                // update all the bindings correctly...
                if (ReferenceEquals(outlineView.TableModel, tableAdapter))
                {
                    tableAdapter.NotifyObservers(ViewModelEvent.UPDATE);
                }
                else
                {
                    outlineView.TableModel = tableAdapter;
                }
            }

            // update table label
            tableAdapter.Label = BuildOutlineModelLabel(workspace, containerRef);

            // time to bring up the details table
            SCDetailModel scDetailModel = SCDetailModel.GetSCDetailModel(workspace);
            // The detail model follows the same lazy create-and-store rule and the same
            // notify-or-assign binding as the outline table.
            if (scDetailModel == null)
            {
                scDetailModel = new SCDetailModel();
                SCDetailModel.SetSCDetailModel(workspace, scDetailModel);
            }

            TableView detailView = workspace.GetView("Property", true) as TableView;

            if (detailView != null)
            {
                if (ReferenceEquals(detailView.TableModel, scDetailModel))
                {
                    scDetailModel.NotifyObservers(ViewModelEvent.UPDATE);
                }
                else
                {
                    detailView.TableModel = scDetailModel;
                }
            }

            // deal with the text log file for sysc run
            HookTextLogFile(workspace, containerRef);

            // deal with chart view
            containerRef = CommandUtilities.GetOtherCouplingContainer(containerRef, "Solution");

            // From here containerRef is the Solution counterpart. The chart model is created once
            // per workspace, and GraphicsFactory.CreateChartModel runs just before it, with its
            // return value not kept.
            ChartModel chartModel = GetChartModel(workspace);
            if (chartModel == null)
            {
                Melmedex.MultiphysicsCoupling.Core.Addin.GraphicsFactory.CreateChartModel();
                chartModel = new ChartModel();
                SetChartModel(workspace, chartModel);
            }

            // The container is set before the chart view is activated and the default chart
            // attached, so both work on this Solution container.
            chartModel.Container = containerRef;

            Melmedex.MultiphysicsCoupling.Core.Addin.GraphicsFactory.ActivateChartView(workspace, chartModel.SceneGraphChartModel);
            chartModel.AttachDefaultChart(CurrentContext.AsQueryContext, containerRef);

            DataReference chartRef = chartModel.ChartReference;
            ConvergenceChartEntity convergenceChartEntity = null;
            // The chart entity is bound only when a chart reference exists and is alive. Otherwise
            // it stays null and the chart tab text is left unchanged.
            if (chartRef != null && chartRef.IsAlive)
            {
                convergenceChartEntity = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(chartRef);
            }

            // bring the chart forward
            String chartViewName = Melmedex.MultiphysicsCoupling.Core.Addin.GraphicsFactory.GetChartViewName();
            SceneGraphView chartView = workspace.GetView(chartViewName, true) as SceneGraphView;
            if (chartView != null && convergenceChartEntity != null)
            {
                // need to update the associated view title to get a correct title name on the tab
                chartView.TabText = Locale.SceneViewTabTextBase() + convergenceChartEntity.DisplayText;
            }

            // signal that we are in the SC workspace.
            SetInSCWorkSpace(workspace, true);

            // finally hook in the event listener
            StartEventListening(workspace);
        }

        /// <summary>
        /// A listener is created only when a table adapter exists and none is stored yet.
        /// Subscription is checked first so repeated StartEditing calls do not subscribe twice, and
        /// the extra events start together with the subscription. The mediator is created once with
        /// the adapter, but HookContextMenuEvents is called on every call.
        /// </summary>
        internal static void StartEventListening(Workspace workspace)
        {
            SCEventListener scEventListener = GetSCEventListener(workspace);
            SCTreeTableAdapter sctreeTableAdapter = SCTreeTableAdapter.GetSCTreeTableAdapter(workspace);
            if (sctreeTableAdapter != null && scEventListener == null)
            {
                scEventListener = new SCEventListener(sctreeTableAdapter);
                SetSCEventListener(workspace, scEventListener);
            }

            if (!UIManager.Instance.EventManager.IsObserverSubscribed(scEventListener, scEventListener))
            {
                UIManager.Instance.EventManager.Subscribe(scEventListener, scEventListener);
                scEventListener.StartListeningToAdditionalEvents();
            }

            // Setup context menu handler
            CreateChartVariableContextMenuMediator chartContextMenuMeditor =
                GetChartVariableContextMenuMediator(workspace);
            if (chartContextMenuMeditor == null)
            {
                chartContextMenuMeditor = new CreateChartVariableContextMenuMediator(sctreeTableAdapter);
                SetChartVariableContextMenuMediator(workspace, chartContextMenuMeditor);
            }
            chartContextMenuMeditor.HookContextMenuEvents();
        }

        /// <summary>
        /// Kill our editing session.
        /// </summary>
        internal static void EndEditing(Workspace workspace)
        {
            // A null workspace ends nothing. Unlike the custom-data helpers, null does not mean
            // the current workspace here.
            if (workspace == null)
            {
                return;
            }


            // Stops the listener and the mediator, clears the flag, then unhooks each view only if
            // it still holds this add-in's model. A view already bound to another model is left
            // alone.
            StopEventListening(workspace);

            // signal that we are no longer in the SC workspace.
            SetInSCWorkSpace(workspace, false);

            // unhook the table model from the binding outline view.
            SCTreeTableAdapter outlineAdapter = SCTreeTableAdapter.GetSCTreeTableAdapter(workspace);
            DataView outlineView = workspace.GetView("Data", true) as DataView;
            if (outlineView != null && ReferenceEquals(outlineView.TableModel, outlineAdapter))
            {
                outlineView.UnhookViewModel(outlineAdapter);
            }

            // unhook the table model for the table view bound to the detail view
            SCDetailModel scDetailModel = SCDetailModel.GetSCDetailModel(workspace);
            TableView propertyView = workspace.GetView("Property", true) as TableView;
            if (propertyView != null && ReferenceEquals(propertyView.TableModel, scDetailModel))
            {
                propertyView.UnhookViewModel(scDetailModel);
            }

            //unhook text log file
            UnHookTextLogFile(workspace);
        }

        /// <summary>
        /// Every DesignPointChanged event triggers a full refresh, independently of the update-all
        /// tracking.
        /// </summary>
        internal static void HandleDesignPointChangedEvent(object sender, FrameworkEventArgs e)
        {
            RefreshSCWorkSpace();
        }


        /// <summary>
        /// Used after design-point changes. For every workspace showing the coupling workpage, it
        /// tears down editing and rebuilds the tab and views from the tab's source. An exception
        /// in one workspace is logged and the loop goes on with the remaining workspaces.
        /// </summary>
        internal static void RefreshSCWorkSpace()
        {
            // If we're not running in interactive mode, we don't need to do anything.
            if (!UIManager.IsRunningInteractively) return;

            // Each workspace whose current tab uses the coupling layout has editing ended and,
            // when the tab has a source, its tab, views and models rebuilt. Other workspaces are
            // not touched.
            if (UIManager.Instance.AllWorkspaces != null)
            {
                foreach (Workspace workspace in UIManager.Instance.AllWorkspaces)
                {
                    try
                    {
                        if (workspace.CurrentTab.AssociatedLayout == SystemCouplingWorkpage)
                        {
                            EndEditing(workspace);
                            if (workspace.CurrentTab.Source != null)
                            {
                                // Both casts throw InvalidCastException when the source is not a
                                // DataContainerReference. The catch below logs that, and the loop
                                // continues with the next workspace.
                                RefreshWorkspace(workspace, (DataContainerReference)workspace.CurrentTab.Source);
                                StartEditing(workspace, (DataContainerReference)workspace.CurrentTab.Source);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine("Melviren.MultiphysicsCoupling.GUI: RefreshSCWorkSpace threw an exception \n" + e);
                    }
                }
            }
        }

        /// <summary>
        /// Lighter than RefreshSCWorkSpace: it only reconnects the solution log, after an update
        /// completes or fails. Exceptions are logged per workspace here too.
        /// </summary>
        internal static void RefreshSolutionInformationView()
        {
            // If we're not running in interactive mode, we don't need to do anything.
            if (!UIManager.IsRunningInteractively) return;

            // Only the log link is rebuilt: the monitor is unsubscribed, then hooked again for the
            // Setup counterpart of the tab source.
            if (UIManager.Instance.AllWorkspaces != null)
            {
                DataContainerReference setupContainerRef;
                foreach (Workspace workspace in UIManager.Instance.AllWorkspaces)
                {
                    try
                    {
                        if (workspace.CurrentTab.AssociatedLayout == SystemCouplingWorkpage)
                        {
                            UnHookTextLogFile(workspace);
                            if (workspace.CurrentTab.Source != null)
                            {
                                // reset the backing SCModel and hook back in log
                                setupContainerRef = (DataContainerReference)workspace.CurrentTab.Source;
                                if (setupContainerRef != null)
                                {
                                    // HookTextLogFile maps this Setup reference back to its
                                    // Solution counterpart before choosing the log model.
                                    setupContainerRef = CommandUtilities.GetOtherCouplingContainer(setupContainerRef,
                                        "Setup");
                                    if (setupContainerRef != null)
                                    {
                                        HookTextLogFile(workspace, setupContainerRef);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine("Melviren.MultiphysicsCoupling.GUI: RefreshSolutionInformationView threw an exception \n" + e);
                    }
                }
            }
        }

        /// <summary>
        /// Must run on the UI thread. The view is registered under the name of ViewCategory.Scene
        /// at (0, 0) with a 1024 by 768 size, and its tab shows the scene name.
        /// </summary>
        private static SceneGraphView ConstructSceneView(Workspace workspace, String newSceneName)
        {
            UIManager.AssertIsUIThread("Cannot construct a scene view outside of the UI thread");

            SceneGraphView sceneView = new SceneGraphView(newSceneName, SceneGraphView.CreationFlags.None);

            sceneView.TabText = newSceneName;
            workspace.RegisterCustomerView(System.Enum.GetName(typeof(ViewCategory), ViewCategory.Scene), sceneView, new Point(0, 0),
                new Size(1024, 768), true);
            return sceneView;
        }

        /// <summary>
        /// deconstructs the scene view that was built in ConstructSceneView
        /// </summary>
        private static void DisposeSceneView(Boolean applicationAboutToExit, ref SceneGraphView sceneView)
        {
            // Only when the application is exiting does this unbind, dispose and set the caller's
            // variable to null through ref. In every other case nothing changes.
            UIManager.AssertIsUIThread("Cannot construct a scene view outside of the UI thread");
            if (sceneView != null)
            {
                if (applicationAboutToExit)
                {
                    {
                        sceneView.Bind = null;

                        sceneView.Dispose();

                        sceneView = null;
                    }
                }
            }
        }

        private static void StopEventListening(Workspace workspace)
        {
            // Unsubscribes only a listener that is currently subscribed. The mediator is
            // disconnected but stays stored, so StartEventListening reuses it and hooks it again.
            SCEventListener scEventListener = GetSCEventListener(workspace);
            if (UIManager.Instance.EventManager.IsObserverSubscribed(scEventListener, scEventListener))
            {
                UIManager.Instance.EventManager.Unsubscribe(scEventListener);
                scEventListener.StopListeningToAdditionalEvents();
            }
            
            // unhook context menu handler
            CreateChartVariableContextMenuMediator chartContextMenuMediator =
                GetChartVariableContextMenuMediator(workspace);
            if (chartContextMenuMediator != null)
            {
                chartContextMenuMediator.DisconnectEvents();
            }
        }

        /// <summary>
        /// Function to build label for outline model.
        /// </summary>
        private static String BuildOutlineModelLabel(Workspace workspace, DataContainerReference containerRef)
        {
            // Returns an empty string when there is no "ProjectSchematic" view. Otherwise the
            // system's schematic coordinates become alphabetic labels joined by ", ", so labels
            // "A" and "B" with a display text of "Coupling" give "Schematic A, B: Coupling".
            String schematicLabelStr = String.Empty;
            View prjView = workspace.GetView("ProjectSchematic", true);
            if(prjView == null)
            {
                return schematicLabelStr;
            }
            DataReference systemRef = Melmedex.MultiphysicsCoupling.Core.Utilities.TryGetSystemReferenceFromContainerReference(containerRef);
            // Looks up the schematic coordinates of the system that owns the container. With no
            // coordinates, the label part stays empty and the result is "Schematic : " followed by
            // the name.
            List<Coordinate> systemSchematicCoords = prjView.CoordinateMap[systemRef];
            if (systemSchematicCoords != null)
            {
                var labels = new List<String>();
                foreach (Coordinate coordinate in systemSchematicCoords)
                {
                    labels.Add(IDManager.GetAlphabeticLabelFromCoordinate(coordinate));
                }
                schematicLabelStr = String.Join(", ", labels.ToArray());
            }
            String schematicName = DataModelHelper.GetProperty<String>(CurrentContext.AsQueryContext, systemRef, "DisplayText");
            return Message.Format("Schematic {0}: {1}", schematicLabelStr, schematicName);
        }

        /// <summary>
        /// Hooks the text output of text log file from a sysc run to the solution information view
        /// </summary>
        /// <param name="workspace"></param>
        /// <param name="containerRef"></param>
        private static void HookTextLogFile(Workspace workspace, DataContainerReference containerRef)
        {
            // Subscribes the "Solution Information" view's file monitor to the model of the
            // Solution container, then decides whether that model keeps its current
            // SolutionInformationEntity.
            SCFileMonitorView extraTextView = ((SCFileMonitorView)workspace.GetView("Solution Information", true));
            var scFileMonitor = (SCFileMonitor) extraTextView.Control;

            DataContainerReference solutionContainerRef =
                CommandUtilities.GetOtherCouplingContainer(containerRef, "Solution");
            var model = SolutionInformationModel.GetInstance(solutionContainerRef);

            // used to track changes to active solution information objects
            scFileMonitor.SubscribeToLog(model);

            //new solution information object needs to be subscribed to for updates
            bool addHook = true;
            SolutionInformationEntity activeSolutionEntity = null;
            // The container object is fetched with SCConstants.MagicKey. When the container is
            // null, addHook stays true and the model's entity is set to null.
            var container = (DataObjectContainer) CurrentContext.AsQueryContext.Project.GetContainerObject(solutionContainerRef, SCConstants.MagicKey);
            if (container != null)
            {
                // detect a change
                ReadOnlyCollection<SolutionInformationEntity> entities =
                    container.GetDataObjectsByType<SolutionInformationEntity>();
                bool found = false;
                if (model.SolutionInformation != null)
                {
                    // The model's current entity is kept only if it is still, by reference, one of
                    // the container's SolutionInformationEntity objects.
                    foreach (SolutionInformationEntity entity in entities)
                    {
                        if (ReferenceEquals(entity, model.SolutionInformation))
                        {
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    if (entities.Count > 0)
                    {
                        activeSolutionEntity = entities[0];
                    }
                }
                else
                {
                    addHook = false;
                }
            }

            // Not found: the model switches to the container's first entity, or to null when the
            // list is empty. Found: the entity is kept and the model is reset.
            if (addHook)
            {
                model.SolutionInformation = activeSolutionEntity;
            }
            else
            {
                // The reset runs while holding the lock on the current entity object, so it
                // excludes any other code that locks the same entity.
                lock (model.SolutionInformation)
                {
                    model.Reset();
                }
            }
            // Assigns the tab text back to itself, which passes the current value through the
            // TabText setter again.
            extraTextView.TabText = extraTextView.TabText;
        }

        private static void UnHookTextLogFile(Workspace workspace)
        {
            // Passes false to GetView, unlike HookTextLogFile. When the view is absent, nothing is
            // unsubscribed.
            SCFileMonitorView extraTextView = ((SCFileMonitorView) workspace.GetView("Solution Information", false));
            if (extraTextView != null)
            {
                var scFileMonitor = (SCFileMonitor)extraTextView.Control;
                scFileMonitor.Unsubscribe();
            }
        }

        /// <summary>
        /// Both branches call EndEditing, so any layout change ends editing in the active
        /// workspace. Starting again is left to the tab-context handler.
        /// </summary>
        private static void HandleActiveLayoutChangedEvent(IEvent eventInformation)
        {
            if ("LayoutChanged" != eventInformation.Name)
            {
                return;
            }
            var activeLayoutChangedEvent = eventInformation as ActiveLayoutChangedEvent;
            if (activeLayoutChangedEvent == null)
            {
                return;
            }
            Workspace workspace = activeLayoutChangedEvent.ActiveWorkspace;
            if (workspace == null)
            {
                return;
            }
            if (activeLayoutChangedEvent.NewLayout != SystemCouplingWorkpage)
            {
               EndEditing(workspace);
                return;
            }

            // Is it SC OR?
            EndEditing(workspace);
        }

        /// <summary>
        /// Editing for the prior tab ends before the current tab is checked, so the per-workspace
        /// models are released before StartEditing binds them again.
        /// </summary>
        private static void HandleActiveTabContextChangedEvent(IEvent eventInformation)
        {
            if ("TabContextChanged" != eventInformation.Name)
            {
                return;
            }
            var activeTabContextChangedEvent = eventInformation as ActiveTabContextChangedEvent;
            if (activeTabContextChangedEvent == null)
            {
                return;
            }

            TabContext prior = activeTabContextChangedEvent.Prior;
            if (prior != null)
            {
                EndEditForPreviousSCTab(prior);
            }

            TabContext current = activeTabContextChangedEvent.Current;
            if (current == null || activeTabContextChangedEvent.View == null)
            {
                return;
            }

            var container = current.Source as DataContainerReference;
            if (container == null)
            {
                return;
            }
            // Only a tab whose source is a Setup container and whose layout is the coupling
            // workpage starts editing. Any other tab returns here or just after.
            if (container.Type != SubLayoutSetup)
            {
                return;
            }
            if (current.AssociatedLayout != SystemCouplingWorkpage)
            {
                return;
            }

            // last we all only want one outline view in edit 
            StartEditing(current.Workspace, container);
        }

        /// <summary>
        /// Applies the same Setup-container and coupling-layout checks as the current-tab path,
        /// then ends editing in the tab's own workspace.
        /// </summary>
        private static void EndEditForPreviousSCTab(TabContext prior)
        {
            if (prior == null)
            {
                return;
            }
            var container = prior.Source as DataContainerReference;
            if (container == null)
            {
                return;
            }
            if (container.Type != SubLayoutSetup)
            {
                return;
            }
            if (prior.AssociatedLayout != SystemCouplingWorkpage)
            {
                return;
            }
            EndEditing(prior.Workspace);
        }

        /// <summary>
        /// On close, editing ends first and then every model, listener, mediator and flag stored in
        /// that workspace is removed.
        /// </summary>
        private static void HandleWorkspaceAboutToCloseEvent(IEvent eventInformation)
        {
            if ("WorkspaceAboutToClose" == eventInformation.Name)
            {
                var workspace = eventInformation.GetData("Workspace") as Workspace;
                if (workspace == null)
                {
                    return;
                }
                EndEditing(workspace);
                RemoveWorkspaceSpecificData(workspace);
            }
        }

        private static void HandleViewCoordinateMapChanged(IEvent eventInfo)
        {
            // Retitles the tabs of the workspace that owns the view whose coordinate map changed.
            if ("View Coordinate Map Changed" == eventInfo.Name)
            {
                var viewCoordinateMapChangedEvent = eventInfo as ViewCoordinateMapChangedEvent;
                if (viewCoordinateMapChangedEvent != null)
                {
                    TabHelper.UpdateTabTitle(viewCoordinateMapChangedEvent.View.Workspace);
                }
            }
        }

        private static void HandleScSolutionResetEvent(IEvent eventInfo)
        {
            // Matches on the event topic rather than its name.
            if ("SCSolutionReset" == eventInfo.Topic)
            {
                var container = eventInfo.GetData("Container") as DataContainerReference;
                if (container != null)
                {
                    // Passing null reads the chart model of the current workspace. The legend
                    // viewport is reset only when that chart shows the container from the event.
                    ChartModel chartModel = GetChartModel(null);
                    if (chartModel != null && chartModel.Container == container)
                    {
                        chartModel.ResetLegendViewport();
                    }
                }
            }
        }

        private static void RemoveWorkspaceSpecificData(Workspace workspace)
        {
            // Removes the workspace's models, listener, mediator and flag. Each Remove call here
            // belongs to the type that stores that object.
            SCTreeModel.RemoveSCTreeModel(workspace);
            SCTreeTableAdapter.RemoveSCTreeTableAdapter(workspace);
            SCDetailModel.RemoveSCDetailModel(workspace);
            RemoveChartModel(workspace);
            RemoveSCEventListener(workspace);
            RemoveCreateChartVariableContextMenuMediator(workspace);
            RemoveInSCWorkSpace(workspace);
        }

        private void HandleDesingPointUpdateEvent(object sender, UpdateEventArgs e)
        {
            if (UIManager.IsRunningInteractively)
            {
                // Only an update-all-design-points action reaching Postprocess starts tracking.
                // The id stored here is the only one whose Successful or Failure state ends
                // tracking and runs RefreshSCWorkSpace; other actions leave the flag as it is.
                if (UpdateEventHelper.IsUpdateAllDesignPointsUpdate(e) && e.ActionState == ActionState.Postprocess)
                {
                    this.dpeventactionid = e.ActionId;
                    isDesignPointUpdating = true;
                }
                else if ((e.ActionState == ActionState.Successful || e.ActionState == ActionState.Failure)
                         && e.ActionId == this.dpeventactionid)
                {
                    this.dpeventactionid = null;
                    isDesignPointUpdating = false;
                    RefreshSCWorkSpace();
                }
            }
        }

        private void InstanceEntityModified(object sender, FrameworkEventArgs e)
        {
            //Get reference to inform which entity has changed.
            DataReference dataRef = e.EventInformation.GetData("Entity") as DataReference;

            // Only entities of type "System" whose "DisplayText" property changed lead to a
            // retitle, and only when running interactively.
            if (dataRef == null)
            {
                return;
            }

            // Check if it is i a SC System container.
            if (dataRef.Type != "System")
            {
                return;
            }

            // Get information of property that changed
            ReadOnlyCollection<String> properties =
                (ReadOnlyCollection<String>) e.EventInformation.GetData("Properties");

            // If the update is due to name is changed, need to update workspace tab.
            if ((properties != null) && properties.Contains("DisplayText"))
            {
                // If not running in a UI, then this checking is not needed.
                if (UIManager.IsRunningInteractively)
                {
                    // Check if the name changed is SC it is necessary to update tab containing the SC.
                    IEnumerable<Workspace> workspaces = UIManager.Instance.AllWorkspaces;
                    // A renamed system can appear in any workspace, so every workspace's tab
                    // titles are refreshed.
                    foreach (Workspace workspace in workspaces)
                    {
                        TabHelper.UpdateTabTitle(workspace);
                    }
                }
            }
        }
    }
}
