using System;
using Melmedex.Core;
using Melmedex.Core.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.UI.Toolkit;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.UI;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// The OutlineSelectionMediator keeps the outline view and chart view in synch with regards
    /// to model element selection. It ensures the outline view remains 'selected' when the
    /// current chart view changes, and vice versa.
    /// </summary>
    public sealed class OutlineSelectionMediator : IEventObserver, IDisposable
    {
        /// <summary>
        /// Null until SetModel is called, and reset to null by SetModel(null); HandleSelectionEvent
        /// ignores all selection events while it is null.
        /// </summary>
        private DataReference _model;
        /// <summary>
        /// Last tag published as selected; SetSelection compares against it so the same node is not
        /// broadcast twice, and SetModel clears it so a new model never inherits the old node.
        /// </summary>
        private IDXTreeNodeTag _selectedNode;
        private readonly DataView _view;

        /// <summary>
        /// Internal constructor (only DX creates one of these).
        /// </summary>
        /// <param name="workspace">Workspace containing this view.</param>
        internal OutlineSelectionMediator(Workspace workspace)
        {
            // Resolved once at construction; if the "Data" view is not a DataView this stays null,
            // and only Dispose guards against that.
            _view = workspace.GetView(
                "Data", false) as DataView;
        }

        /// <summary>
        /// Sets the model managed by this view.
        /// </summary>
        /// <param name="activeModel">Current/selected DX model.</param>
        public void SetModel(DataReference activeModel)
        {
            // Re-selecting the same model keeps the current node selection, so RefreshSelection
            // can re-broadcast it.
            if (activeModel == _model)
                return;

            _selectedNode = null;
            _model = activeModel;
        }

        /// <summary>
        /// Stops listening to selection changes.
        /// </summary>
        public void SuspendUISync()
        {
            // Unsubscribe removes every filter registered in ResumeUISync, so suspend and resume
            // must stay paired to avoid duplicate subscriptions.
            var eventManager = UIManager.Instance.EventManager;
            if (eventManager != null)
            {
                eventManager.Unsubscribe(this);
            }
        }

        /// <summary>
        /// Starts listening to selection changes.
        /// </summary>
        public void ResumeUISync()
        {
            var eventManager = UIManager.Instance.EventManager;
            if (eventManager != null)
            {
                // Accepts string selections as well as tree nodes, because HandleSelectionEvent
                // lets string changes through for optimization models.
                eventManager.Subscribe(this,
                                       new UISelectionEventFilterMultiple(_view,
                                           new Type[] { typeof(IDXTreeNodeTag),
                                           typeof(string) }));

                eventManager.Subscribe(this,
                                       new ActiveViewChangedEventFilter(_view));


                // Every context menu opening rebuilds the insert-objective entries for that view.
                eventManager.Subscribe(this,
                                       new UIContextMenuManagerEventFilter(
                                       UIContextMenuManagerEvent.ContextMenuManagerEventType.Open));
            }
        }

        /// <summary>
        /// Processes events.
        /// </summary>
        /// <param name="eventInformation">Event being raised.</param>
        public void Receive(IEvent eventInformation)
        {
            // The event types are tested in turn and the first match wins; each handler returns so
            // that only one runs.
            UISelectionEvent selEvent = eventInformation as UISelectionEvent;
            if (selEvent != null)
            {
                HandleSelectionEvent(selEvent);
                return;
            }

            ActiveViewChangedEvent viewEvent =
                eventInformation as ActiveViewChangedEvent;
            if (viewEvent != null)
            {
                HandleActiveViewChangedEvent(viewEvent);
                return;
            }

            UIContextMenuManagerEvent contextMenuEvent = eventInformation as UIContextMenuManagerEvent;
            if (contextMenuEvent != null)
                HandleContextMenuManagerEvent(contextMenuEvent);

        }

        /// <summary>
        /// Runs on every context menu Open event, whichever view raised it.
        /// </summary>
        private void HandleContextMenuManagerEvent(UIContextMenuManagerEvent contextMenuEvent)
        {
            InsertObjective.BuildInsertObjectiveMenu(contextMenuEvent.View);
        }

        /// <summary>
        /// Handles active view change, need to ensure current selection remains
        /// sync'd to node shown in new view.
        /// </summary>
        /// <param name="viewEvent">Information on view selected.</param>
        private void HandleActiveViewChangedEvent(ActiveViewChangedEvent viewEvent)
        {
            // determine if switching TO or FROM the outline view
            if (viewEvent.NewView.Name == "Data")
            {
                // Only a single selected tag counts; no tag clears the selection so the other
                // views do not keep showing a stale node.
                IDXTreeNodeTag tag = viewEvent.NewView.GetSingleUISelection<IDXTreeNodeTag>();
                if (tag == null)
                {
                    ClearSelection();
                }
                else if (Addin.SelectedModel(_view.Workspace) != null)
                {
                    if (tag.HasOutlineEntity())
                    {
                        //see if the rows are in the current selected system
                        DataContainerReference drContainer = tag.Outline.Entity.Container;

                        DataContainerReference modelContainer;

                        // A node from an evaluation container belongs to the model that produced
                        // it, so the comparison below must use that model's container rather than
                        // the result's.
                        string sContType = CurrentContext.AsQueryContext.Project.GetContainerType(drContainer);

                        if (sContType == "Melmedex.DesignXplorer.Commands.Addin:Evaluate")
                        {
                            // node is a result, get its 'parent' model and its container
                            EvaluationContainer evalCont = CurrentContext.AsQueryContext.Project.GetContainerObject(drContainer, "DesignXplorer_MagicKey") as EvaluationContainer;
                            // Assumes the container object is an EvaluationContainer; any other
                            // type would make evalCont null here.
                            modelContainer = evalCont.Model.Container;
                        }
                        else
                        {
                            modelContainer = drContainer;
                        }

                        // Nodes from a system other than the selected one are left alone, so
                        // switching views never drags in another system's selection.
                        if (Addin.SelectedModel(_view.Workspace).Container == modelContainer)
                        {
                            //set or reset the selection because it's sith a valid system
                            SetSelection(tag, viewEvent.NewView as DataView);
                        }
                    }
                }

                // ensure event to receive double clicks from within the grid view
                if (Addin.SelectedModel(_view.Workspace) != null)
                {
                    // Adding the handler on each switch to "Data" is balanced by the removal when
                    // leaving; removing a handler that was never added does nothing.
                    _view.GridView.CellMouseDoubleClick +=
                            GridViewCellMouseDoubleClick;
                }

                // Re-publishes the kept node so the other views catch up with the outline after
                // the switch.
                RefreshSelection();
            }
            else
            {
                _view.GridView.CellMouseDoubleClick -=
                            GridViewCellMouseDoubleClick;
            }
        }

        /// <summary>
        /// Handles selection request, need to ensure current column or
        /// sparkline cell remains sync'd.
        /// </summary>
        /// <param name="selEvent">Current selection event issued.</param>
        private void HandleSelectionEvent(UISelectionEvent selEvent)
        {
            // With no model there is nothing to sync, so selection events are ignored.
            if (_model == null)
                return;

            // ignore anything that's not a tree node selection event;
            // sometimes we get a string, e.g. "Back-Substitute"?
            if (!selEvent.HasSelectionChange<IDXTreeNodeTag>())
            {
                // Only optimization models react to string-only selections; for every other model
                // type these are ignored.
                if (_model.Type != "OptimizationModel")
                    return;

                if (!selEvent.HasSelectionChange<string>())
                    return;
            }

            UISelection<IDXTreeNodeTag> selection = selEvent.GetSelection<IDXTreeNodeTag>();
            // An empty selection, or one with no tree nodes, is treated as a deselection.
            if (selection == null || selection.Count == 0)
            {
                ClearSelection();
                return;
            }

            // More than one selected node cannot drive the single-node views, so it clears the
            // selection.
            if (selection.Count == 1)
            {
                SetSelection(selection.Items[0], selEvent.View as DataView);
            }
            else
            {
                ClearSelection();
            }
        }

        private void GridViewCellMouseDoubleClick(object sender, GridViewCellMouseClickEventArgs args)
        {
            var outlineWidget = args.Cell.Tag as WidgetBase;
            if (outlineWidget != null)
            {
                var tagData = outlineWidget.Tag as IDXTreeNodeTag;
                if (tagData != null)
                {
                    DataReference drOutline = tagData.GetOutlineEntity();

                    if (drOutline == null)
                        return;

                    // Holds the container read lock while the entity type is checked, so the data
                    // model is not changed during the check.
                    using (CurrentContext.AsQueryContext.ContainerReadLock(drOutline.Container))
                    {
                        if (CurrentContext.AsQueryContext.Project.Implements<BaseChartDataObject>(drOutline)
                            || drOutline.Type == "GoodnessOfFit" || drOutline.Type == "OptimizationCriterion")
                        {
                            // Double-clicking a chart, goodness-of-fit or optimization-criterion
                            // node switches to the Charts view.
                            _view.Workspace.ActivateView("Charts", false, false);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Refreshes the current selection, broadcasting the required events.
        /// </summary>
        public void RefreshSelection()
        {
            // IsAlive keeps a model deleted from the project from being put into an event.
            if (_model != null && _model.IsAlive)
            {
                if (UIManager.Instance.EventManager != null && _selectedNode != null)
                {
                    // PublishAndWait returns only after the observers have handled the event, so
                    // they are up to date when this returns.
                    UIManager.Instance.EventManager.PublishAndWait(
                        new DXOutlineSelectionChangedEvent(
                            _view, _selectedNode, _model, null, "Selected"));
                }
            }
        }

        /// <summary>
        /// Sets the current selection, broadcasting events as required.
        /// </summary>
        /// <param name="selectedTag">Tag to select.</param>
        /// <param name="outlineView">Outline view, where tag is located.</param>
        private void SetSelection(IDXTreeNodeTag selectedTag, DataView outlineView)
        {
            // Same node again: nothing is republished, which also stops feedback loops between
            // views.
            if (Equals(selectedTag, _selectedNode))
                return;

            _selectedNode = selectedTag;
            // The tree selection is updated before the event is published, so listeners see the
            // outline already changed.
            if (selectedTag != null)
                DXTreeModel.SetSelection(outlineView.Workspace, selectedTag.Outline);

            if (UIManager.Instance.EventManager != null)
            {
                UIManager.Instance.EventManager.PublishAndWait(
                    new DXOutlineSelectionChangedEvent(
                        outlineView, selectedTag, _model,
                        Addin.GetOutlineSelectedCellCoordinates(outlineView),
                        "Selected"));
            }
        }

        /// <summary>
        /// Clears the current selection, broadcasting events as required.
        /// </summary>
        private void ClearSelection()
        {
            // Cleared before publishing, so a later SetSelection of the same node is not skipped
            // as a duplicate.
            _selectedNode = null;

            DXTreeModel.ClearSelection(_view);

            if (UIManager.Instance.EventManager != null)
            {
                UIManager.Instance.EventManager.PublishAndWait(
                    new DXOutlineSelectionChangedEvent(
                        _view, _model, "Cleared"));
            }
        }

        public void Dispose()
        {
            // Unsubscribes before detaching the grid handler, so no event can re-add it during
            // disposal.
            SuspendUISync();

            if (_view != null)
            {
                _view.GridView.CellMouseDoubleClick -=
                            GridViewCellMouseDoubleClick;
            }
        }
    }
}
