/*
 * Links Fluent tree and table selections to the properties pane, the scene-graph convergence chart
 * and chart-variable commands. FluentTagInfo objects are the selection payload: a data reference,
 * its container and, for tree nodes, a parent tag and node type. FluentEventListener filters
 * application events in IsMatch and dispatches them in Receive. A selection rebuilds the shared
 * properties model, may re-attach and retitle a chart, and triggers a monitor chart update. Data,
 * scene-graph axis and design-point events keep the chart entities and the drawn chart in step.
 * The static ExportReportFinished flag, cleared between the export start and end events, holds
 * back most of this work during a report export.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Core;
using Melmedex.Core.Events;
using Melmedex.UI.Views;
using Melviren.SceneGraph;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Queries;
using Melmedex.UI;
using Melmedex.UI.Workspaces;
using Melmedex.Fluent.Gui.Charts;
using Melmedex.Fluent.Commands;
using nodes = Melviren.SceneGraph.Nodes;
using prop = Melviren.SceneGraph.Properties;
using Melmedex.Fluent.Data;

namespace Melmedex.Fluent.Gui
{
    /// <summary>
    /// Selection payload for Fluent views. Receive and the operations read DataReference and
    /// container, and RefreshChartsIfRequired follows Parent from a selected chart variable up to
    /// its chart.
    /// </summary>
    public class FluentTagInfo
    {
        /// <summary>
        /// Constructor for tree nodes; Selection keeps its default value.
        /// </summary>
        public FluentTagInfo(FluentTagInfo parent, FluentTreeNodeType type, DataReference dataReference, DataContainerReference dContainer)
        {
            Parent = parent;
            NodeType = type;
            DataReference = dataReference;
            container = dContainer;
        }

        /// <summary>
        /// Constructor for selection entries; Parent stays null and NodeType keeps its default, so
        /// Parent-based lookups need tags built by the other constructor.
        /// </summary>
        public FluentTagInfo(DataReference entity, ESelectionType selectionType, DataContainerReference dContainer)
        {
            DataReference = entity;
            Selection = selectionType;
            container = dContainer;
        }

        public ESelectionType Selection { get; set; }
        public FluentTagInfo Parent { get; set; }
        public FluentTreeNodeType NodeType { get; set; }
        public DataReference DataReference { get; set; }
        /// <summary>
        /// Owning container. Receive compares its Type with the solution container type to move the
        /// text log hook and possibly show the solution's chart.
        /// </summary>
        public DataContainerReference container { get; set; }
    }

    /// <summary>
    /// Custom IEvent Listener interface implementation
    /// </summary>
    public class FluentEventListener : IEventObserver, IEventFilter
    {
        /// <summary>
        /// Adapter whose view's workspace scopes this listener. Every handler finds the Data,
        /// Property and GraphScene views and the shared models through that workspace.
        /// </summary>
        private FluentTreeTableAdapter fluentTreeTableAdapter;

        public FluentTreeTableAdapter FluentTreeTableAdapter
        {
            get { return fluentTreeTableAdapter;} 
            set 
            {
                fluentTreeTableAdapter = value;
            }
        }

        public FluentEventListener(FluentTreeTableAdapter fluentTreeTableAdapter)
        {
            this.fluentTreeTableAdapter = fluentTreeTableAdapter;
        }

        /// <summary>
        /// Receive method.
        /// This is the custom implementation of the IEventObserver interface.
        /// </summary>
        /// <param name="eventInformation"></param>
        public void Receive(IEvent eventInformation)
        {
            // The branches are tested in this order, so a DesignPointChanged event is handled as
            // such whatever its topic. The layout mirrors IsMatch.
            if (eventInformation.Name == "DesignPointChanged")
            {
                HandleDesignPointChangedEvent(eventInformation);
            }
            else if (eventInformation.Topic == "SELECTION")
            {
                // Events on the SELECTION topic that are not UISelectionEvent instances are
                // ignored.
                UISelectionEvent selectionEvent = eventInformation as UISelectionEvent;

                if (selectionEvent == null)
                    return;

                View View = selectionEvent.View;

                // since this is an application-wide event handler, we want to ensure
                // that we only process events that occur in the workspace
                // with which we are associated.
                if (!Object.ReferenceEquals(selectionEvent.View.Workspace, fluentTreeTableAdapter.View.Workspace))
                {
                    return;
                }

                // Hack to filter out selection events that occur in the curve schematic
                // the complete fix belongs in UI where the selection event
                // should include the view from which the selection arose.
                var schematicView = View as Melmedex.ProjectSchematic.View.ProjectSchematicView;

                if (schematicView != null)
                {
                    return;
                }

                // Only selections made in views backed by a FluentTreeTableAdapter update the
                // properties model.
                if (!(selectionEvent.View.Model is FluentTreeTableAdapter))
                {
                    return;
                }
                
                var workspace = View.Workspace;
                // A single properties model per workspace; RefreshChartsIfRequired and
                // RefreshCharts read back what is stored in it here.
                FluentPropertiesModel model = Addin.GetTableModelForPropertiesView(workspace);

                // When a Property view exists, it is paired with the shared model, and its
                // TableModel is replaced only when a different model is bound.
                TableView tableView = selectionEvent.View.Workspace.GetView("Property", true) as TableView;
                
                if (tableView != null)
                {
                    model.View = tableView as PropertyView;

                    if (!Object.ReferenceEquals(tableView.TableModel, model))
                    {
                        tableView.TableModel = model as TableModel;
                    }
                }

                // The model is rebuilt from scratch on each selection. EntityType stays None
                // unless a DesignPoints node without a data reference is selected.
                model.EntityReferences.Clear();
                model.EntityType = FluentTreeNodeType.None;

                foreach (FluentTagInfo tagInfo in selectionEvent.GetSelection<FluentTagInfo>())
                {
                    // A tag with a data reference contributes only that reference. The
                    // DesignPoints node type is consulted only for tags without a data reference.
                    if (tagInfo.DataReference != null)
                    {
                        model.EntityReferences.Add(tagInfo.DataReference);
                    }
                    else if(tagInfo.NodeType == FluentTreeNodeType.DesignPoints)
                    {
                        model.EntityType = FluentTreeNodeType.DesignPoints;
                    }

                    // Each solution-container tag moves the text log hook to that container. The
                    // chart is refreshed here only while no entity reference has been collected
                    // yet. For example, a solution node alone shows its attached chart, but if an
                    // earlier tag already added a reference, RefreshChartsIfRequired decides
                    // instead.
                    if (tagInfo.container != null && tagInfo.container.Type == "Melmedex.Fluent.Addin:SolutionContainer")
                    {
                        Addin.UnHookTextLogFile(workspace);
                        Addin.HookTextLogFile(workspace, tagInfo.container);
                        if (model.EntityReferences.Count == 0)
                        {
                            SolutionData solution = (SolutionData)Utilities.GetSourceDataObject(tagInfo.container, CurrentContext.AsQueryContext);
                            Data.ConvergenceChartEntity chartEntity = Utilities.GetChartEntityOfAttachedSceneChart(CurrentContext.AsQueryContext, solution.Container.ContainerReference);

                            if (chartEntity != null)
                            {
                                RefreshCharts(workspace, solution.Container.ContainerReference, chartEntity);
                            }
                        }
                    }
                }

                // With no collected references, no chart lookup by entity is attempted.
                if (model.EntityReferences.Count > 0)
                {
                    RefreshChartsIfRequired(selectionEvent);
                }

                // Observers are notified after the whole selection is processed, so they see the
                // final reference list and EntityType.
                model.NotifyObservers(ViewModelEvent.UPDATE);
            }
            else if ("Data" == eventInformation.Topic)
            {
                HandleDataModelEvent(eventInformation);
            }
            else
            {
                if (eventInformation.Topic == "SceneGraph" && eventInformation.Name == "ModificationEvent")
                {
                    HandlerSceneGraphModificationEvent(eventInformation);
                }
                else if (eventInformation.Topic == "GuiTransaction" && eventInformation.Name == "End" && eventInformation.Source == "Reset Workspace")
                {
                    // After a Reset Workspace transaction ends, editing is restarted on the tree
                    // model's container; it is skipped if the tree model is not a FluentTreeModel.
                    FluentTreeModel model = fluentTreeTableAdapter.TreeModel as FluentTreeModel;

                    if (model != null)
                    {
                        Addin.StartEditing(fluentTreeTableAdapter.View.Workspace, model.ContainerReference);
                    }
                }
                else if (eventInformation.Name == "Start" && eventInformation.Source == "Export Report...")
                {
                    // Export start: the scene view is unbound from its viewport and the flag is
                    // cleared. IsMatch then rejects selection, the matched data events and
                    // scene-graph modifications until the End event.
                    var sceneView = (Melviren.SceneGraph.View.SceneGraphView)fluentTreeTableAdapter.View.Workspace.GetView("GraphScene", true);
                    if (sceneView != null)
                    {
                        sceneView.Bind = null;
                    }
                    ExportReportFinished = false;
                }
                else if (eventInformation.Name == "End" && eventInformation.Source == "Export Report...")
                {
                    // Export end: the viewport is rebound only when both the view and the chart
                    // model exist, but the flag is set back to true in every case.
                    var sceneView = (Melviren.SceneGraph.View.SceneGraphView)fluentTreeTableAdapter.View.Workspace.GetView("GraphScene", true);
                    SceneGraphChartModel sceneModel = Addin.GetSceneGraphChartModel(fluentTreeTableAdapter.View.Workspace);
                    if (sceneView != null && sceneModel != null)
                    {
                        sceneView.Bind = sceneModel.Viewport;
                    }
                    ExportReportFinished = true;
                }
            }
        }

        /// <summary>
        /// Static, so one export pauses every listener instance; it starts as true.
        /// </summary>
        public static bool ExportReportFinished = true;

        /// <summary>
        /// Filter for Receive. DesignPointChanged, Reset Workspace end and export start or end
        /// always pass. Selection events, the EntitiesDeleted, EntityModified and EntitiesCreated
        /// data events, and scene-graph modification events pass only while ExportReportFinished is
        /// true.
        /// </summary>
        public bool IsMatch(IEvent eventInformation)
        {
            //do not use CurrentContext here. This is not queried context. crash.

            if (eventInformation.Name == "DesignPointChanged")
            {
                return true;
            }
            else if (eventInformation.Topic == "SELECTION")
            {
                if (ExportReportFinished)
                    return true;
            }
            else if ("Data" == eventInformation.Topic)
            {
                if ((eventInformation.Name == "EntitiesDeleted" || eventInformation.Name == "EntityModified" || eventInformation.Name == "EntitiesCreated") && ExportReportFinished)
                {
                    return true;
                }
            }
            else
            {
                if (eventInformation.Topic == "SceneGraph" && eventInformation.Name == "ModificationEvent" && ExportReportFinished)
                {
                    return true;
                }

                else if (eventInformation.Topic == "GuiTransaction" && eventInformation.Name == "End" && eventInformation.Source == "Reset Workspace")
                {
                    return true;
                }
                else if (eventInformation.Name == "Start" && eventInformation.Source == "Export Report...")
                {
                    return true;
                }
                else if (eventInformation.Name == "End" && eventInformation.Source == "Export Report...")
                {
                    return true;
                }
            }

            // Everything else is rejected, including selection events during an export.
            return false;
        }

        /// <summary>
        /// Attaches the given chart to the workspace's scene-graph model and records it on the
        /// owning solution. It then sets the title to "DP&lt;number&gt; : &lt;system&gt; :
        /// &lt;chart text&gt;" and queues a monitor chart update. Nothing happens for a null chart
        /// or when there is no GraphScene view. For example, design point 3, system text S and
        /// display text Residuals give "DP3 : S : Residuals".
        /// </summary>
        public void RefreshCharts(Workspace workspace, DataContainerReference chartEntityContainer, ConvergenceChartEntity convergenceChart)
        {
            FluentPropertiesModel workbenchPropertiesModel = Addin.GetTableModelForPropertiesView(workspace);

            if (convergenceChart == null)
                return;

            SceneGraphChartModel model = Addin.GetSceneGraphChartModel(workspace);
            var sceneView = (Melviren.SceneGraph.View.SceneGraphView)workspace.GetView("GraphScene", true);

            if (sceneView != null)
            {
                // clear the sources from current chart
                model.AttachSceneChart(convergenceChart);

                SolutionData solution = Utilities.GetFluentSolutionObject(convergenceChart.Container.ContainerReference, CurrentContext.AsQueryContext);
                solution.AttachedSceneChart = convergenceChart.SceneGraphChart;

                // Update title only if
                // (1) solution is up-to-date on selected DP and
                // (2) selection is a convergence chart entity (not a solution entity)
                string designPointNumber = GetActiveDesignPointQuery.InvokeAndWait().BaseName;
                // The active design point's BaseName is the default. The number stored in the
                // properties model replaces it only when no update is in progress, the solution is
                // not Inconsistent, and that model exists.
                if (!GlobalCommunicatorCache.isUpdateInProgress && (solution.solutionStatus != SolutionStatus.Inconsistent)&& (workbenchPropertiesModel != null))
                {
                        designPointNumber = workbenchPropertiesModel.DesignPoint;
                }

                // Container is set before UpdateMonitorChart, which receives model.Container.
                model.Container = chartEntityContainer;
                string title = "DP" + designPointNumber + " : "
                               + Addin.SystemNameWithCoordinate(chartEntityContainer)
                               + " : " + convergenceChart.DisplayText;
                
                SceneGraphChartGenerator.Instance.UpdateChartTitle(convergenceChart.SceneGraphChart, title);

                //Set View Dirty for Scene Graph Chart
                sceneView.Dirty = true;
                // InvokeAsync returns without waiting, unlike the InvokeAndWait calls used
                // elsewhere in this listener.
                Commands.UpdateMonitorChart.InvokeAsync(CurrentContext.AsCommandContext, model.Container, string.Empty);       
            }       
        }

        /// <summary>
        /// Refresh fluent Model.
        /// </summary>
        private void RefreshTreeModel()
        {
            // Asks the Data view's model to redraw; it is skipped when the view or its model is
            // missing.
            TableView tableView = fluentTreeTableAdapter.View.Workspace.GetView("Data", true) as TableView;
            if (tableView != null && tableView.Model != null)
            {
                tableView.Model.NotifyObservers(ViewModelEvent.UPDATE);
            }
        }

        private void RefreshDetailModel()
        {
            // Asks the Property view's model to redraw.
            TableView tableView = fluentTreeTableAdapter.View.Workspace.GetView("Property", true) as TableView;
            if(tableView != null)
                tableView.Model.NotifyObservers(ViewModelEvent.UPDATE);
        }

        /// <summary>
        /// Iterate over each entity in colloection to see if all are of type ConvergenceChart.
        /// </summary>
        /// <param name="entities"></param>
        /// <returns></returns>
        private static bool AllConvergenceCharts(IEnumerable<DataReference> entities)
        {
            // Accepts ConvergenceChart, AxisContinuous and ChartVariable references. An empty
            // collection returns true. One reference of any other type returns false; for example,
            // a ChartVariable plus a Solution reference gives false.
            foreach (DataReference entity in entities)
            {
                if (entity.Type != "ConvergenceChart" && entity.Type != "AxisContinuous" 
                    && entity.Type != "ChartVariable")
                {
                    return false;
                }
            }

            return true;
        }
        private void HandleDataModelEvent(IEvent eventInformation)
        {
            // The cast may fail; only the four named events are acted on, and only when the cast
            // succeeds.
            StandardDataEvent dataEvent = eventInformation as StandardDataEvent;

            if ("EntitiesDeleted" == eventInformation.Name || "EntitiesCreated" == eventInformation.Name ||
                "EntityRenamed" == eventInformation.Name || "EntityModified" == eventInformation.Name)
            {
                if (dataEvent != null)
                {
                    Melmedex.Core.DataModel.IDataReferenceSet dataEntities = dataEvent.GetDataEntities();
                    // The views are refreshed only when every changed entity is chart-related, but
                    // ClearChartIfRequired runs for any matching event.
                    if (dataEntities != null && FluentEventListener.AllConvergenceCharts(dataEntities))
                    {
                        // When one AxisContinuous has QuantityName changed, the scene view is
                        // marked dirty and the monitor chart is updated synchronously. After that,
                        // the X label is reset from the new quantity.
                        if ("EntityModified" == eventInformation.Name && dataEntities.Count == 1)
                        {
                            Melmedex.Core.DataModel.DataReference entity = dataEvent.GetData("Entity") as Melmedex.Core.DataModel.DataReference;
                            System.Collections.ObjectModel.ReadOnlyCollection<string> properties = (System.Collections.ObjectModel.ReadOnlyCollection<string>)dataEvent.GetData("Properties");

                            if (entity != null && entity.Type == "AxisContinuous" && properties != null && properties.Contains("QuantityName"))
                            {
                                AxisContinuousEntity axisEntity = CurrentContext.AsQueryContext.Project.TryBind<AxisContinuousEntity>(entity);
                                var sceneView = (Melviren.SceneGraph.View.SceneGraphView)fluentTreeTableAdapter.View.Workspace.GetView("GraphScene", true);

                                if (sceneView != null)
                                {
                                    sceneView.Dirty = true;
                                }
                                var workspace = fluentTreeTableAdapter.View.Workspace;
                                SceneGraphChartModel model = Addin.GetSceneGraphChartModel(workspace);

                                Commands.UpdateMonitorChart.InvokeAndWait(CurrentContext.AsCommandContext, axisEntity.Container.ContainerReference, string.Empty);

                                // set the axis label
                                SceneGraphChartGenerator.Instance.UpdateXLabelForSceneChart(CurrentContext.AsCommandContext, Utilities.GetChartEntityOfAttachedSceneChart(CurrentContext.AsQueryContext, axisEntity.Container.ContainerReference).GetDataReference(), axisEntity.QuantityName.ToString());
                            }
                        }

                        RefreshTreeModel();
                        RefreshDetailModel();
                    }
                    // Only EntitiesDeleted events can lead to clearing the chart.
                    ClearChartIfRequired(CurrentContext.AsQueryContext, dataEvent);
                }
            }
        }

        /// <summary>
        /// Finds the chart to show for a properties model holding exactly one reference. A
        /// ConvergenceChart is used as it is, and a ChartVariable is replaced by its parent tag's
        /// reference. The reference is bound to a ConvergenceChartEntity under a read lock, and the
        /// charts are refreshed only if that binding succeeds.
        /// </summary>
        private void RefreshChartsIfRequired(UISelectionEvent selectionEvent)
        {
            Workspace workspace = selectionEvent.View.Workspace;

            FluentPropertiesModel model = Addin.GetTableModelForPropertiesView(workspace);
            
            FluentTagInfo chartEntityTag = null;
            DataReference chartEntityEntity = null;

            if (model.EntityReferences.Count == 1)
            {
                if (model.EntityReferences[0].Type == "ConvergenceChart")
                {
                    chartEntityEntity = model.EntityReferences[0];
                }
                else if (model.EntityReferences[0].Type == "ChartVariable")
                {
                    // Each selected tag overwrites the result, so the last tag's parent is the one
                    // used.
                    foreach (FluentTagInfo tagInfo in selectionEvent.GetSelection<FluentTagInfo>())
                    {
                        chartEntityTag = tagInfo.Parent;

                        if (model.EntityReferences[0].Type == "ChartVariable")
                        {
                            chartEntityEntity = chartEntityTag.DataReference;
                        }
                    }
                }
            }            

            ConvergenceChartEntity convergenceEntity = null;
            if (chartEntityEntity != null)
            {
                using (CurrentContext.AsQueryContext.ContainerReadLock(chartEntityEntity.Container))
                {
                    convergenceEntity = CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(chartEntityEntity);
                }
            }

            if(chartEntityEntity != null && convergenceEntity != null)
            {
                RefreshCharts(workspace, chartEntityEntity.Container, convergenceEntity);     
            }
        }

        /// <summary>
        /// Copies manual axis range edits made in the scene graph back to the matching
        /// AxisContinuous entity of the current chart container. Only AxisContinuous nodes are
        /// handled.
        /// </summary>
        private void HandlerSceneGraphModificationEvent(IEvent eventInformation)
        {
            Melviren.SceneGraph.ModificationEvent modificationEvent = eventInformation as Melviren.SceneGraph.ModificationEvent;

            if (modificationEvent != null && modificationEvent.Node is nodes.AxisContinuous)
            {
                Workspace workspace = fluentTreeTableAdapter.View.Workspace;
                SceneGraphChartModel model = Addin.GetSceneGraphChartModel(workspace);

                // Invalid state, this class can work on a single model at a time
                if (model.Container == null)
                    return;
                
                //data may only be chanded in main thread
                using (CurrentContext.AsQueryContext.ContainerReadLock(model.Container))
                {
                    Melmedex.Core.DataModel.DataObjects.DataObjectContainer container = (Melmedex.Core.DataModel.DataObjects.DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(model.Container, Melmedex.Fluent.Addin.containerKey);

                    // The first entity whose SceneGraphAxis is the modified node is handled, and
                    // the loop stops there.
                    foreach (AxisContinuousEntity continuousEntity in container.GetDataObjectsByType<AxisContinuousEntity>())
                    {
                        if (continuousEntity.SceneGraphAxis == modificationEvent.Node)
                        {
                            // Axes on automatic range keep their entity values unchanged.
                            if (continuousEntity.AutomaticRange)
                                break;

                            nodes.AxisContinuous axis = modificationEvent.Node as nodes.AxisContinuous;

                            // A [0, 0] range switches the entity to automatic range instead of
                            // storing both ends.
                            if (axis.Range.Value.Min == 0 
                                && axis.Range.Value.Max == 0)
                            {
                                // The read lock taken above is suspended around the command that
                                // writes the entity.
                                using (CurrentContext.AsQueryContext.SuspendContainerLock(model.Container))
                                {
                                    SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, continuousEntity.GetDataReference(), "AutomaticRange", true);
                                    break;
                                }
                            }

                            // The values come from the chart generator and are written only where
                            // they differ from the entity. For example, with the minimum unchanged
                            // at 0 and the maximum going from 10 to 12, only RangeMaximum is set.
                            double rangeMinimum = (double) SceneGraphChartGenerator.Instance.GetAxisPropertyValue(CurrentContext.AsQueryContext, continuousEntity.GetDataReference(), "RangeMinimum");
                            double rangeMaximum = (double) SceneGraphChartGenerator.Instance.GetAxisPropertyValue(CurrentContext.AsQueryContext, continuousEntity.GetDataReference(), "RangeMaximum");

                            using (CurrentContext.AsQueryContext.SuspendContainerLock(model.Container))
                            {
                                //Disable recording of Range Changes for Modification Event.
                                using (CurrentContext.AsCommandContext.DisableRecording())
                                {
                                    if (continuousEntity.RangeMinimum != rangeMinimum)
                                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, continuousEntity.GetDataReference(), "RangeMinimum", rangeMinimum);

                                    if (continuousEntity.RangeMaximum != rangeMaximum)
                                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, continuousEntity.GetDataReference(), "RangeMaximum", rangeMaximum);
                                }                               
                            }
                            break;
                        }
                    }
                }

                FluentPropertiesModel workbenchPropertiesModel = Addin.GetTableModelForPropertiesView(workspace);

                if (workbenchPropertiesModel.EntityReferences.Count == 1 && workbenchPropertiesModel.EntityReferences[0].Type == "ConvergenceChart")
                {
                    // "Charts and Tables" section of convergence chart is presently displayed in the Properties pane; refresh it
                    RefreshDetailModel();
                }
            }
        }

        /// <summary>
        /// On EntitiesDeleted, only the first ConvergenceChart in the deleted set is acted on: its
        /// container's chart is cleared and the scene view marked dirty. Deletions of other types
        /// leave the chart alone.
        /// </summary>
        private void ClearChartIfRequired(IExecutionContext context, StandardDataEvent dataEvent)
        {
            if (dataEvent != null && "EntitiesDeleted" == dataEvent.Name)
            {
                DataReference deletedEntity = null;
                Melmedex.Core.DataModel.IDataReferenceSet entities = dataEvent.GetDataEntities();

                foreach (DataReference reference in entities)
                {
                    // check for scene chart here
                    if (reference.Type == "ConvergenceChart")
                    {
                        deletedEntity = reference;
                        break;
                    }
                }

                if (deletedEntity != null)
                {
                    Workspace workspace = fluentTreeTableAdapter.View.Workspace;
                    SceneGraphChartModel model = Addin.GetSceneGraphChartModel(workspace);

                    model.ClearChart(context, deletedEntity.Container);

                    //Set View Dirty for Scene Graph Chart
                    Melviren.SceneGraph.View.SceneGraphView sceneView = (Melviren.SceneGraph.View.SceneGraphView)fluentTreeTableAdapter.View.Workspace.GetView("GraphScene", true);
                    if (sceneView != null)
                    {
                        sceneView.Dirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Event Handling for Design Point Changed.
        /// Attach New Chart to the New Design Point.
        /// </summary>
        /// <param name="eventInfo"></param>
        private void HandleDesignPointChangedEvent(IEvent eventInfo)
        {
            //clean up needs to be done only for project containers, not for design point containers.

            //Clear only on MainThread
            Workspace currentWorkspace = fluentTreeTableAdapter.View.Workspace;
            SceneGraphChartModel sceneModel = Addin.GetSceneGraphChartModel(currentWorkspace);
            FluentPropertiesModel workbenchPropertiesModel = Addin.GetTableModelForPropertiesView(currentWorkspace);
            // The event carries its own command context, which is cast to the query and protected
            // contexts that the solution calls need.
            IFullContext fullContext = (IFullContext) eventInfo.GetData("CommandContext");

            // Every solution container in the project has its chart-variable data cleared and its
            // chart updated with null, not only the one shown.
            foreach (var project in fullContext.Project.GetContainersByType("Melmedex.Fluent.Addin:SolutionContainer"))
            {
                SolutionData solution = Utilities.GetFluentSolutionObject((DataContainerReference)project, (IQueryContext)fullContext);
                solution.ClearDataFromChartVariableDataEntities((IProtectedContext)fullContext);
                solution.UpdateChart((IProtectedContext)fullContext, null);
                //Clear DataInChartVariableDataEntities for all project containers
            }

            // The chart to re-attach is matched by the scene model's container and current chart
            // name. Without a match the method stops, so the title, the design point and the log
            // hook keep their old state.
            ConvergenceChartEntity convergenceChart = Utilities.GetChartEntityOfAttachedSceneChart((IQueryContext)fullContext, sceneModel.Container, sceneModel.Chart.Name);

            if (convergenceChart == null)
                return;

            //Fetch entity associated with currently active DP.
            sceneModel.AttachSceneChart(convergenceChart);

            SolutionData solution1 = Utilities.GetFluentSolutionObject(convergenceChart.Container.ContainerReference, CurrentContext.AsQueryContext);
            solution1.AttachedSceneChart = convergenceChart.SceneGraphChart;

            // make sure charts are redrawn
            StringInfo stringInfo = new StringInfo(fullContext.Project.FileManager.DesignPointWorkDirectoryName);
            // The design point number is the work directory name from its third text element on.
            // For example, a four-element name ending in 12 gives "12".
            string sp0 = stringInfo.SubstringByTextElements(2);

            // Stored so that RefreshCharts can later use it for chart titles.
            workbenchPropertiesModel.DesignPoint = sp0;

            string title = "DP" + sp0 + " : "
                           + Addin.SystemNameWithCoordinate(sceneModel.Container)
                           + " : " + convergenceChart.DisplayText;

            SceneGraphChartGenerator.Instance.UpdateChartTitle(sceneModel.Chart, title);
            workbenchPropertiesModel.NotifyObservers(ViewModelEvent.UPDATE);

            //Attach or Refresh chart event handlers for {AddViewListener, RemoveViewListener, RemoveChart}
            Addin.ChartModelEventHandler(sceneModel.View);
            // The text log is moved to the scene model's container after the chart is re-attached.
            Addin.UnHookTextLogFile(currentWorkspace);
            Addin.HookTextLogFile(currentWorkspace, sceneModel.Container);
        }
    }

    /// <summary>
    /// Menu operation that adds one named variable to the selected convergence chart. When it is
    /// invoked from the Property view, the selection is read from the Data view instead. Text and
    /// ImageName give the entry's label and icon.
    /// </summary>
    public class CreateChartVariable : GuiOperation
    {
        private readonly string variable;
        private readonly string variableDisplayText;
        private readonly string text;
        private readonly string imageName;

        internal CreateChartVariable(string variable, string variableDisplayText, string text, string imageName = null)
        {
            this.variable = variable;
            this.variableDisplayText = variableDisplayText;
            this.text = text;
            this.imageName = imageName;
        }

        internal string Text
        {
            get { return text; }
        }

        internal string ImageName
        {
            get { return imageName; }
        }

        public override void Invoke(GuiOperationContext context)
        {
            View view = context.View;
            if (context.View.Name == "Property")
            {
                view = context.Workspace.GetView("Data", true);
            }

            if (view != null)
            {
                // A single selected tag is expected, with a reference that binds to a
                // ConvergenceChartEntity.
                FluentTagInfo selection = view.GetSingleUISelection<FluentTagInfo>();

                //Overriding DisplayText and Name of variables requires extension of engine work.
                //if user decides to override name by default, selection name is used - not possible currently.
                //hard code it to be engine given varialbe name for display and name both.
                string newVariableName = variableDisplayText;
                // Both the name and the display text take variableDisplayText; the variable field
                // is passed as the last argument.
                string newVariableDisplayText = variableDisplayText;
                ConvergenceChartEntity convergenceChart = null;
                // The binding is done under a read lock on the selection's container.
                using (context.CommandContext.ContainerReadLock(selection.DataReference.Container))
                {
                    convergenceChart = context.Project.TryBind<ConvergenceChartEntity>(selection.DataReference);
                }

                Melmedex.Fluent.Commands.CreateChartVariable.InvokeAndWait(context.CommandContext, convergenceChart.GetDataReference(), newVariableName,newVariableDisplayText,variable);
            }
        }
    }

    /// <summary>
    /// This class allows to create all available chart variables.
    /// </summary>
    public class CreateAllChartVariable : GuiOperation
    {
        #region Data Members
        /// <summary>
        /// Holds the caller's list by reference, so later edits by the caller show up in Invoke.
        /// </summary>
        List<string> variables;
        #endregion
        #region Constructors
        internal CreateAllChartVariable(List<string> variables)
        {
            this.variables = variables;
        }
        #endregion

        #region Member Functions
        public override void Invoke(GuiOperationContext context)
        {
            View view = context.View;
            if (context.View.Name == "Property")
            {
                view = context.Workspace.GetView("Data", true);
            }

            if (view != null)
            {
                FluentTagInfo selection = view.GetSingleUISelection<FluentTagInfo>();

                ConvergenceChartEntity convergenceChart = null;
                using (context.CommandContext.ContainerReadLock(selection.DataReference.Container))
                {
                    convergenceChart = context.Project.TryBind<ConvergenceChartEntity>(selection.DataReference);
                }
                // Nothing is created if the selection does not bind to a convergence chart or the
                // list is empty. Each string serves as name, display text and variable alike.
                if (convergenceChart != null)
                {
                    foreach (string variable in variables)
                    {
                        Melmedex.Fluent.Commands.CreateChartVariable.InvokeAndWait(context.CommandContext, convergenceChart.GetDataReference(), variable, variable, variable);
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Menu operation bound to one fixed chart variable. Invoke deletes it only while the reference
    /// is non-null and IsAlive, so once the variable is gone the operation does nothing.
    /// </summary>
    public class DeleteChartVariable : GuiOperation
    {
        private readonly DataReference variable;
        private readonly string text;
        private readonly string imageName;

        internal DeleteChartVariable(DataReference variable, string text, string imageName = null)
        {
            this.variable = variable;
            this.text = text;
            this.imageName = imageName;
        }

        internal string Text
        {
            get { return text; }
        }

        internal string ImageName
        {
            get { return imageName; }
        }

        public override void Invoke(GuiOperationContext context)
        {
            if (variable != null && variable.IsAlive)
            {
                Melmedex.Fluent.Commands.DeleteChartVariable.InvokeAndWait(context.CommandContext, variable);
            }
        }
    }
}
