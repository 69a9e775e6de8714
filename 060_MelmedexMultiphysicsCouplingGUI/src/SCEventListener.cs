/*
 * Keeps the System Coupling workspace views in step with framework events. IsMatch filters
 * incoming events by topic, name and source, and Receive dispatches each accepted one to a
 * handler. Each handler refreshes the outline ("Data") view, the property ("Property") view, the
 * Solution Information view or the chart model. Every handler works through the single
 * SCTreeTableAdapter given at construction, using its view's workspace to find views, the shared
 * SCDetailModel and the ChartModel. StartListeningToAdditionalEvents and
 * StopListeningToAdditionalEvents attach and detach the project-replace and chart-dirty callbacks
 * that arrive outside this event filter.
 */
namespace Melmedex.MultiphysicsCoupling.GUI
{
    using System.Linq;
    using System;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Events;
    using Melmedex.ProjectSchematic.View;
    using Melmedex.UI.Workspaces;
    using Melmedex.Utilities;
    using Melviren.SceneGraph;
    using Melviren.SceneGraph.Nodes;
    using Melviren.SceneGraph.Properties;
    using Melmedex.MultiphysicsCoupling.Core;
    using Melmedex.MultiphysicsCoupling.Core.Chart;
    using Melmedex.MultiphysicsCoupling.Core.Chart.DataObjects;
    using Melmedex.MultiphysicsCoupling.Core.Commands;
    using Melmedex.MultiphysicsCoupling.Core.Core;
    using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
    using Melmedex.MultiphysicsCoupling.GUI.Chart;
    using Melmedex.MultiphysicsCoupling.GUI.Models;
    using Melmedex.MultiphysicsCoupling.GUI.MultiphysicsCoupling.GUI;

    public class SCEventListener : IEventObserver, IEventFilter
    {
        /// <summary>
        /// Source of the workspace, the outline view and the current tree model for every handler;
        /// set once in the constructor and never replaced.
        /// </summary>
        private SCTreeTableAdapter scTreeTableAdapter;

        public SCEventListener(SCTreeTableAdapter scTreeTableAdapter)
        {
            this.scTreeTableAdapter = scTreeTableAdapter;
        }

        /// <summary>
        /// Dispatches on Topic first and then on Name and Source, repeating the conditions in
        /// IsMatch. A Data event reaches HandleDataModelEvent whatever its Name, and that method
        /// rechecks the name itself. Events matching no branch are ignored.
        /// </summary>
        public void Receive(IEvent eventInformation)
        {
            if (eventInformation.Topic == "SELECTION")
            {
                this.HandleSelectionEvent(eventInformation);
            }
            else if ("Data" == eventInformation.Topic)
            {
                this.HandleDataModelEvent(eventInformation);
            }
            else if (eventInformation.Topic == "SCCoreDataChanged")
            {
                // When core data changes, the outline, property and Solution Information views are
                // all refreshed, in that order.
                this.RefreshTreeModel();
                this.RefreshDetailModel();
                this.RefreshSCFileMonitorView();
            }
            else if (eventInformation.Topic == "SceneGraph" && eventInformation.Name == "ModificationEvent")
            {
                // When a scene graph node is changed, perform updates to
                // chart extents
                this.HandlerSceneGraphModificationEvent(eventInformation);
            }
            else if (eventInformation.Topic == "ClearGeneratedData" && eventInformation.Name == "ClearGeneratedDataForSolution" &&
                     eventInformation.Source == "EventSourceMultiphysicsCoupling")
            {
                // The event carries the container whose generated data was cleared; a missing or
                // wrongly typed value ends handling.
                DataContainerReference containerReferenceThatChanged = eventInformation.GetData("Container") as DataContainerReference;
                if (containerReferenceThatChanged != null)
                {
                    SCTreeModel model = this.scTreeTableAdapter.TreeModel as SCTreeModel;

                    if (model != null)
                    {
                        DataContainerReference containerReferenceInCurrentTreeModel = model.ContainerReference;
                        // A tree model opened on a Setup container is mapped to its paired
                        // Solution container before the comparison. For example, with the outline
                        // on Setup S and the event naming the Solution paired with S, the
                        // references match and the tree refreshes.
                        if (model.ContainerReference.Type == "Melmedex.MultiphysicsCoupling.Core.Addin:Setup")
                        {
                            containerReferenceInCurrentTreeModel = CommandUtilities.GetOtherCouplingContainer(model.ContainerReference, "Solution");
                        }

                        if (containerReferenceInCurrentTreeModel == containerReferenceThatChanged)
                        {
                            // Must refresh tree when generated data changes
                            this.RefreshTreeModel();
                        }
                    }
                }
            }
            else if (eventInformation.Topic == "EventTopicResetPlotsAndLogs" && eventInformation.Name == "EventNameMakeChartModelDirty" && eventInformation.Source == "EventSourceMultiphysicsCoupling")
            {
                DataContainerReference containerReference = eventInformation.GetData("Container") as DataContainerReference;
                if (containerReference != null)
                {
                    // Only this workspace's chart model is marked dirty, and only when it shows
                    // the container named in the event; events for other containers leave it
                    // untouched.
                    ChartModel chartModel = Addin.GetChartModel(this.scTreeTableAdapter.View.Workspace);
                    if (chartModel.Container == containerReference)
                    {
                        chartModel.MarkDirty();
                    }
                }
            }
            else if (eventInformation.Topic == "EventTopicUpdateDefaultChart" && eventInformation.Name == "EventNameAttachDefaultChart" && eventInformation.Source ==
                "EventSourceMultiphysicsCoupling")
            {
                DataContainerReference containerReference = eventInformation.GetData("Container") as DataContainerReference;
                if (containerReference != null)
                {
                    ChartModel chartModel = Addin.GetChartModel(this.scTreeTableAdapter.View.Workspace);
                    if (chartModel.Container == containerReference)
                    {
                        // The context is passed on as is; if the event data is missing or is not
                        // an IFullContext, it arrives as null.
                        var context = eventInformation.GetData("Context") as IFullContext;
                        chartModel.AttachDefaultChart(context, containerReference);
                    }
                }
            }
            else if (eventInformation.Topic == "GuiTransaction" && eventInformation.Name == "End" && eventInformation.Source == "Reset Workspace")
            {
                // Don't reuse the current tree model, get a new one.  We are getting rid of all the charts.
                SCTreeModel treeModel = this.scTreeTableAdapter.TreeModel as SCTreeModel;
                if (treeModel != null)
                {
                    // Reopens editing on the container the tree model showed before the reset, so
                    // the same Setup or Solution comes back. Nothing happens if the adapter holds
                    // no SCTreeModel.
                    Addin.StartEditing(this.scTreeTableAdapter.View.Workspace, treeModel.ContainerReference);
                }
            }
        }

        /// <summary>
        /// Decides which events this listener accepts. SELECTION and SCCoreDataChanged are accepted
        /// only while Addin.GetInSCWorkSpace reports this adapter's workspace as the System
        /// Coupling workspace. The other accepted topics are matched purely on Topic, Name and
        /// Source, and anything else returns false.
        /// </summary>
        public bool IsMatch(IEvent eventInformation)
        {
            if (eventInformation.Topic == "SELECTION" ||
                eventInformation.Topic == "SCCoreDataChanged")
            {
                if (Addin.GetInSCWorkSpace(this.scTreeTableAdapter.View.Workspace))
                {
                    return true;
                }
            }
            else if ("Data" == eventInformation.Topic)
            {
                // EntityRenamed is accepted here so the rename branch in HandleDataModelEvent
                // sees those events through this filter.
                if ("EntitiesDeleted" == eventInformation.Name ||
                    "EntityRenamed" == eventInformation.Name ||
                    "EntityModified" == eventInformation.Name ||
                    "EntitiesCreated" == eventInformation.Name)
                {
                    return true;
                }
            }
            else if (eventInformation.Topic == "SceneGraph" && eventInformation.Name == "ModificationEvent")
            {
                return true;
            }
            else if (eventInformation.Topic == "ClearGeneratedData" && eventInformation.Name == "ClearGeneratedDataForSolution" &&
                     eventInformation.Source == "EventSourceMultiphysicsCoupling")
            {
                return true;
            }
            else if (eventInformation.Topic == "EventTopicResetPlotsAndLogs" && eventInformation.Name == "EventNameMakeChartModelDirty" && eventInformation.Source == "EventSourceMultiphysicsCoupling")
            {
                return true;
            }
            else if (eventInformation.Topic == "EventTopicUpdateDefaultChart" && eventInformation.Name == "EventNameAttachDefaultChart" && eventInformation.Source ==
              "EventSourceMultiphysicsCoupling")
            {
                return true;
            }
            else if (eventInformation.Topic == "GuiTransaction" && eventInformation.Name == "End" && eventInformation.Source == "Reset Workspace")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Pairs with StopListeningToAdditionalEvents, which removes the same two callbacks. The
        /// IsSubscribed check keeps the chart-dirty handler from being registered twice on the
        /// workspace's chart model.
        /// </summary>
        internal void StartListeningToAdditionalEvents()
        {
            Melmedex.Addins.Infrastructure.Events.FrameworkEvents.Instance.ProjectAboutToReplace += this.ProjectAboutToReplaceHandler;

            ChartModel chartModel = Addin.GetChartModel(this.scTreeTableAdapter.View.Workspace);
            if (!chartModel.IsSubscribed(this.ChartModelEventHandler))
            {
                chartModel.RegisterGraphicModelSetDirtyHandler(this.ChartModelEventHandler);
            }
        }

        internal void StopListeningToAdditionalEvents()
        {
            // Unsubscribes using the same method-group delegates that
            // StartListeningToAdditionalEvents added.
            Melmedex.Addins.Infrastructure.Events.FrameworkEvents.Instance.ProjectAboutToReplace -= this.ProjectAboutToReplaceHandler;
            ChartModel chartModel = Addin.GetChartModel(this.scTreeTableAdapter.View.Workspace);
            if (chartModel.IsSubscribed(this.ChartModelEventHandler))
            {
                chartModel.UnregisterGraphicModelSetDirtyHandler(this.ChartModelEventHandler);
            }
        }

        /// <summary>
        /// True when every reference lies in a Solution container and is a convergence chart,
        /// solution information, chart variable or continuous axis. The first reference failing
        /// either test returns false, and a null container counts as failing. An empty sequence
        /// returns true.
        /// </summary>
        private static bool AllConvergenceChartsOrSolutionLogs(IEnumerable<DataReference> entities)
        {
            foreach (DataReference dr in entities)
            {
                if (dr.Container == null || dr.Container.Type != "Melmedex.MultiphysicsCoupling.Core.Addin:Solution")
                {
                    return false;
                }

                if (dr.Type != "ConvergenceChart" && dr.Type != "SolutionInformation" && dr.Type != "ChartVariable" && dr.Type != "AxisContinuous")
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reports whether every non-null selection is a coupling region or participant
        /// (regionsOnly) and whether every one is a data transfer (transfersOnly). Both flags start
        /// true and are only ever cleared, and null entries are skipped, so an empty or all-null
        /// sequence leaves both true. For example, with one region plus one transfer, the region
        /// clears transfersOnly, the transfer clears regionsOnly, and the method returns early.
        /// </summary>
        private static void AllSelectionsAreRegionsOrDataTransfersOnly(IEnumerable<DataReference> selections, out bool regionsOnly, out bool transfersOnly)
        {
            regionsOnly = true;
            transfersOnly = true;
            foreach (DataReference selection in selections)
            {
                if (selection != null)
                {
                    if (selection.Type != "SystemCouplingRegion" && selection.Type != "SystemCouplingTransientCoSimulationParticipant"
                      && selection.Type != "SystemCouplingSteadyCoSimulationParticipant" && selection.Type != "SystemCouplingTransientStaticDataParticipant"
                      && selection.Type != "SystemCouplingSteadyStaticDataParticipant")
                    {
                        regionsOnly = false;
                    }

                    if (selection.Type != "DataTransfer")
                    {
                        transfersOnly = false;
                    }

                    if (!regionsOnly && !transfersOnly)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Re-binds the shared SolutionInformationModel when the property view shows exactly one
        /// SolutionInformation whose reference no longer equals the entity the model holds. It
        /// reads the detail model that HandleSelectionEvent has just filled, so it must run after
        /// that filling.
        /// </summary>
        private static void RefreshLogIfRequired(Melmedex.UI.UISelectionEvent selectionEvent)
        {
            Workspace workspace = selectionEvent.View.Workspace;
            SCDetailModel model = SCDetailModel.GetSCDetailModel(workspace);
            if (model.EntityReferences.Count == 1 && model.EntityReferences[0].Type == "SolutionInformation")
            {
                // Only one selection, and it's a solutionInformation
                // So update the model to be sure it's current
                DataReference selectionReference = model.EntityReferences[0];

                // Get the current reference of the solutionInformation used by the model
                DataReference modelReference = null;
                SolutionInformationModel solutionModel = SolutionInformationModel.GetInstance(selectionReference.Container);
                var solutionInformationEntity = solutionModel.SolutionInformation;
                if (solutionInformationEntity != null)
                {
                    try
                    {
                        // GetDataReference throwing InvalidOperationException is treated like a
                        // missing entity. The reference stays null, so it differs from the
                        // selection below and the model is re-bound.
                        modelReference = solutionInformationEntity.GetDataReference();
                    }
                    catch (InvalidOperationException)
                    {
                        modelReference = null;
                    }
                }

                // If the SolutionInformation has been deleted and recreated since the model was set, refresh the model
                if (modelReference != selectionReference)
                {
                    // TryBind runs under a read lock on the selection's container and uses the
                    // selected reference, so the model ends up holding the entity the user picked.
                    using (CurrentContext.AsQueryContext.ContainerReadLock(selectionReference.Container))
                    {
                        solutionModel.SolutionInformation = CurrentContext.AsQueryContext.Project.TryBind<SolutionInformationEntity>(selectionReference);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the property view's contents from the outline selection. The event must be a
        /// UISelectionEvent from this adapter's workspace, the layout must be
        /// SystemCouplingWorkpage, the view must not be the schematic, and the view's model must be
        /// an SCTreeTableAdapter. Any failed guard returns before the detail model is touched.
        /// </summary>
        private void HandleSelectionEvent(IEvent eventInformation)
        {
            Melmedex.UI.UISelectionEvent se = eventInformation as Melmedex.UI.UISelectionEvent;
            if (se == null)
            {
                return;
            }

            Workspace workspace = se.View.Workspace;
            if (this.scTreeTableAdapter.View.Workspace != workspace)
            {
                return;
            }

            if ("SystemCouplingWorkpage" != workspace.Layout)
            {
                return;
            }

            // Don't clear items if the selection come from schematic and a drop down menu was clicked.  (Or if the selection
            // came from some view besides the SystemCoupling outline view.
            ProjectSchematicView schematicView = se.View as ProjectSchematicView;
            if (schematicView != null)
            {
                return;
            }

            SCTreeTableAdapter sCTreeTableAdapter = se.View.Model as SCTreeTableAdapter;
            if (sCTreeTableAdapter == null)
            {
                return;
            }

            // Get or create the model for the property view
            SCDetailModel model = SCDetailModel.GetSCDetailModel(workspace);
            // The property view is bound to the shared detail model only when it shows something
            // else, so repeated selections keep the same binding.
            Melmedex.UI.Views.TableView table = workspace.GetView("Property", true) as Melmedex.UI.Views.TableView;
            if (table != null)
            {
                if (!ReferenceEquals(table.TableModel, model))
                {
                    table.TableModel = model;
                }
            }

            // The reference list and cell colors are reset before refilling, so properties and
            // highlights from the previous selection don't linger.
            model.EntityReferences.Clear();
            Utils.ResetCellColor(se.View);

            // add the selected references
            IEnumerable<SCTagInfo> selectedNodes = se.GetSelection<SCTagInfo>();
            foreach (SCTagInfo selection in selectedNodes)
            {
                // Tree items without a data reference are skipped and contribute nothing to the
                // property view.
                if (selection.DataReference != null)
                {
                    model.EntityReferences.Add(selection.DataReference);
                }
            }

            if (model.EntityReferences.Count > 0)
            {
                bool regionsOnly;
                bool transfersOnly;
                AllSelectionsAreRegionsOrDataTransfersOnly(model.EntityReferences, out regionsOnly, out transfersOnly);
                // Linked-node highlighting applies only to a selection made up entirely of regions
                // and participants, or entirely of transfers. It also requires the Setup's
                // participant-connections setting to allow it. A copy of the reference list is
                // passed.
                if (regionsOnly || transfersOnly)
                {
                    if (this.HighlightLinkedNodes())
                    {
                        Utils.HighlightLinkedNodes(se.View, new List<DataReference>(model.EntityReferences));
                    }
                }

                // Chart and log refreshes run only for a non-empty selection; RefreshLogIfRequired
                // reads the model filled above.
                Melmedex.MultiphysicsCoupling.GUI.Chart.ChartUtils.RefreshChartsIfRequired(se);
                RefreshLogIfRequired(se);
            }

            SCFileMonitorView scFileMonitorView = (SCFileMonitorView)workspace.GetView("Solution Information", true);
            if (scFileMonitorView != null)
            {
                // Force an update
                scFileMonitorView.TabText = scFileMonitorView.TabText;
            }

            // Observers are notified last, once references, highlights and chart and log updates
            // are in place, so the property view redraws with the final state.
            model.NotifyObservers(Melmedex.UI.Views.ViewModelEvent.UPDATE);
        }

        /// <summary>
        /// Callback for the framework's ProjectAboutToReplace event. It records the current
        /// project's name on the tree model's chart extension before the project is replaced.
        /// </summary>
        private void ProjectAboutToReplaceHandler(object sender, Melmedex.Addins.Infrastructure.Events.FrameworkEventArgs e)
        {
            SCTreeModel model = this.scTreeTableAdapter.TreeModel as SCTreeModel;

            // Make sure an undo check point has been done.  This will
            // keep the ChartModel registered in the chart view.
            model.ChartModelExtension.LastProject = CurrentContext.AsQueryContext.Project.FileManager.ProjectName;
        }

        /// <summary>
        /// Makes the outline ("Data") view redraw by notifying its model's observers, and does
        /// nothing if the workspace has no such table view.
        /// </summary>
        private void RefreshTreeModel()
        {
            Melmedex.UI.Views.TableView outline = this.scTreeTableAdapter.View.Workspace.GetView("Data", true) as Melmedex.UI.Views.TableView;
            if (outline != null)
            {
                outline.Model.NotifyObservers(Melmedex.UI.Views.ViewModelEvent.UPDATE);
            }
        }

        /// <summary>
        /// Same as RefreshTreeModel, but for the "Property" view.
        /// </summary>
        private void RefreshDetailModel()
        {
            Melmedex.UI.Views.TableView detail = this.scTreeTableAdapter.View.Workspace.GetView("Property", true) as Melmedex.UI.Views.TableView;
            if (detail != null)
            {
                detail.Model.NotifyObservers(Melmedex.UI.Views.ViewModelEvent.UPDATE);
            }
        }

        /// <summary>
        /// Rechecks the event name because Receive forwards every Data event here. The tree and
        /// property views refresh only when every affected entity is a chart or log item in a
        /// Solution container, and a null entity set skips that refresh. ClearChartIfRequired runs
        /// for every handled StandardDataEvent regardless.
        /// </summary>
        private void HandleDataModelEvent(IEvent eventInformation)
        {
            StandardDataEvent dataEvent = eventInformation as StandardDataEvent;
            if ("EntitiesDeleted" == eventInformation.Name || "EntitiesCreated" == eventInformation.Name ||
                "EntityRenamed" == eventInformation.Name || "EntityModified" == eventInformation.Name)
            {
                if (dataEvent != null)
                {
                    // Isn't always data entities.
                    IDataReferenceSet entities = dataEvent.GetDataEntities();
                    if (entities != null && AllConvergenceChartsOrSolutionLogs(entities))
                    {
                        this.RefreshTreeModel();
                        this.RefreshDetailModel();
                    }

                    Melmedex.MultiphysicsCoupling.GUI.Chart.ChartUtils.ClearChartIfRequired(CurrentContext.AsQueryContext, dataEvent, this.scTreeTableAdapter.View.Workspace);
                }
            }
        }

        /// <summary>
        /// Reads the HighlightLinkedNodes setting from the first ParticipantConnectionsDataObject
        /// in the container of the first selected reference. It needs a non-empty EntityReferences
        /// list, which HandleSelectionEvent checks before calling.
        /// </summary>
        private bool HighlightLinkedNodes()
        {
            Workspace workspace = this.scTreeTableAdapter.View.Workspace;

            SCDetailModel model = SCDetailModel.GetSCDetailModel(workspace);

            // Assume true, let DB override
            bool result = true;
            DataContainerReference setupContainer = ListOperations.First(model.EntityReferences).Container;
            using (CurrentContext.AsQueryContext.ContainerReadLock(setupContainer))
            {
                DataObjectContainer container = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(setupContainer,
                  SCConstants.MagicKey);

                ParticipantConnectionsDataObject participantConnections = ListOperations.First(container.GetDataObjectsByType<ParticipantConnectionsDataObject>());
                if (participantConnections != null)
                {
                    result = participantConnections.HighlightLinkedNodes;
                }
            }

            return result;
        }

        /// <summary>
        /// Performs the same view update as the end of HandleSelectionEvent, here after core data
        /// changes, and does nothing if the view is absent.
        /// </summary>
        private void RefreshSCFileMonitorView()
        {
            SCFileMonitorView scFileMonitorView = (SCFileMonitorView)this.scTreeTableAdapter.View.Workspace.GetView("Solution Information", true);
            if (scFileMonitorView != null)
            {
                // Force an update
                scFileMonitorView.TabText = scFileMonitorView.TabText;
            }
        }

        /// <summary>
        /// Writes a user-set chart axis range back to its AxisContinuousEntity, and only for
        /// AxisContinuous nodes when the chart model has a container. Within one read lock, the
        /// entities are scanned for the one whose SceneGraphAxis is the modified node, and every
        /// path ends the loop at that first match. Afterwards the property view is refreshed if the
        /// sole selection is a convergence chart, whether or not an entity matched.
        /// </summary>
        private void HandlerSceneGraphModificationEvent(IEvent eventInformation)
        {
            ModificationEvent evt = eventInformation as ModificationEvent;
            if (evt != null)
            {
                // Gui specific modification, was this an axis range.
                AxisContinuous axis = evt.Node as AxisContinuous;
                if (axis != null)
                {
                    ChartModel chartModel = Addin.GetChartModel(this.scTreeTableAdapter.View.Workspace);

                    if (chartModel.Container == null)
                    {
                        return;
                    }

                    // Performance: Optimization classes "Result Extractors" are NOT stored on the axis.  So the code below was failing to find
                    // and axis entity about 90% of the time.  Heavy penalty to open many window transactions and close them each time.  So
                    // first check to see if the axis is in the list, then open one transaction to make the change - if needed
                    using (CurrentContext.AsQueryContext.ContainerReadLock(chartModel.Container))
                    {
                        DataObjectContainer container = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(
                          chartModel.Container, SCConstants.MagicKey);

                        foreach (AxisContinuousEntity axisEntity in container.GetDataObjectsByType<AxisContinuousEntity>())
                        {
                            if (axisEntity.SceneGraphAxis == evt.Node)
                            {
                                // Ignore parametric updates
                                if (axisEntity.AutomaticRange)
                                {
                                    break;
                                }

                                AxisContinuous axisContinuous = evt.Node as AxisContinuous;
                                MinMax<double> range = axisContinuous.Range.Value;
                                // A range of exactly 0 to 0 is not stored; instead the entity is
                                // switched to AutomaticRange true.
                                if (range.Min == 0.0 && axisContinuous.Range.Value.Max == 0.0)
                                {
                                    // Still in default range.  Ignore this transition.
                                    // Don't use automatic ranges to set the newer model the same as the older model.
                                    using (CurrentContext.AsQueryContext.SuspendContainerLock(chartModel.Container))
                                    {
                                        // The write happens inside a SuspendContainerLock scope on
                                        // the same container whose read lock is held above.
                                        SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, axisEntity.GetDataReference(), "AutomaticRange", true);
                                    }

                                    break;
                                }

                                // The values to store come from
                                // ChartGenerator.GetAxisPropertyValue for the entity, and each is
                                // written only if it differs from the entity's current value. For
                                // example, a new minimum of 2.5 against a stored 0 sends one
                                // RangeMinimum command, and no RangeMaximum command if the maximum
                                // is unchanged.
                                double rangeMin = (double)ChartGenerator.GetAxisPropertyValue(CurrentContext.AsQueryContext, axisEntity.GetDataReference(), "RangeMinimum");
                                double rangeMax = (double)ChartGenerator.GetAxisPropertyValue(CurrentContext.AsQueryContext, axisEntity.GetDataReference(), "RangeMaximum");

                                // Performance: Don't update the database, just the model
                                using (CurrentContext.AsQueryContext.SuspendContainerLock(chartModel.Container))
                                {
                                    // DisableRecording wraps both property writes, so neither is
                                    // recorded as a command.
                                    using (CurrentContext.AsCommandContext.DisableRecording())
                                    {
                                        if (axisEntity.RangeMinimum != rangeMin)
                                        {
                                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, axisEntity.GetDataReference(), "RangeMinimum", rangeMin);
                                        }

                                        if (axisEntity.RangeMaximum != rangeMax)
                                        {
                                            SetEntityPropertyCommand.InvokeAndWait(CurrentContext.AsCommandContext, axisEntity.GetDataReference(), "RangeMaximum", rangeMax);
                                        }
                                    }
                                }

                                break;
                            }
                        }
                    }

                    Melmedex.UI.Workspaces.Workspace workspace = this.scTreeTableAdapter.View.Workspace;
                    SCDetailModel model = SCDetailModel.GetSCDetailModel(workspace);
                    // Refreshes the property view so a selected convergence chart shows the new
                    // axis values.
                    if (model.EntityReferences.Count == 1 && model.EntityReferences[0].Type == "ConvergenceChart")
                    {
                        this.RefreshDetailModel();
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the chart model signals it was set dirty, registered in
        /// StartListeningToAdditionalEvents. It finds the chart view by the name the graphics
        /// factory reports and does nothing if this workspace has no such view.
        /// </summary>
        private void ChartModelEventHandler()
        {
            string viewName = GraphicsFactoryExtensionMethods.GetChartViewName(Melmedex.MultiphysicsCoupling.Core.Addin.GraphicsFactory);
            Melmedex.UI.Views.View view = this.scTreeTableAdapter.View.Workspace.GetView(viewName, true);
            if (view == null)
            {
                return;
            }

            // Need to rebind the graphics host to the new chart.
            // Setting Dirty = true will end up recreating the host visual (with the latest chart).
            view.Dirty = true;
        }
    }
}
