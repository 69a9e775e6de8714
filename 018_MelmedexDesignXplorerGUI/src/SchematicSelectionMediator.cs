using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Toolkit;
using Melmedex.DesignXplorer.GUI.Synchronizers;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// The SelectionMediator acts as a 'go between' the schematic selection and
    /// various views in DX, to ensure all the views remain synch'd all the time.
    /// </summary>
    public sealed class SchematicSelectionMediator : IEventObserver, IDisposable
    {
        /// <summary>
        /// Remembered during a suspend and re-selected by SelectSuspendedModel; reset to null after
        /// use so it is applied only once.
        /// </summary>
        private DataReference _selectedModelBeforeSuspend;
        private DataTableSynchronizer _tableViewSynchronizer;
        private ChartViewSynchronizer _chartViewSynchronizer;
        private PropertyViewSynchronizer _propertyViewSynchronizer;
        private TreeModelViewSynchronizer _outlineViewSynchronizer;
        private readonly OutlineSelectionMediator _outlineSelectionMediator;
        private bool _bRefreshPropertyView;

        private Workspace _workspace;
        private ProjectSchematicView _psView;
        /// <summary>
        /// Filled lazily by CreateViewSynchronizers; until the first DX model is selected, loops
        /// over it do nothing.
        /// </summary>
        private readonly List<IViewSynchronizer> _syncs = new List<IViewSynchronizer>(4);
        /// <summary>
        /// Starts true so the ResumeUISync call in the constructor goes ahead.
        /// </summary>
        private bool _bSuspended = true;
        /// <summary>
        /// Static, so every mediator instance shares one observer between the tree and chart
        /// synchronizers.
        /// </summary>
        private static readonly MonitoringObserver _monitoringObserver = new MonitoringObserver();

        /// <summary>
        /// Contstructor - called when Addin is initialized.
        /// </summary>
        /// <param name="workspace">Workspace containing this view.</param>
        internal SchematicSelectionMediator(Workspace workspace)
        {
            // The topic subscriptions stay in place across suspend and resume, so project reload
            // events still arrive and can resume syncing.
            UIManager.Instance.EventManager.SubscribeTopics(this,
                                new List<string>() { "Project", "DesignXplorer" });
            _workspace = workspace;
            _psView = _workspace.GetView("ProjectSchematic", false)
                                as ProjectSchematicView;

            _outlineSelectionMediator = new OutlineSelectionMediator(_workspace);

            // start going
            ResumeUISync();
        }

        /// <summary>
        /// Resume UI synching between views.
        /// </summary>
        private void ResumeUISync()
        {
            var eventManager = UIManager.Instance.EventManager;
            // Running only when suspended keeps repeated resumes from subscribing twice.
            if (_bSuspended && eventManager != null)
            {
                UISelectionEventFilter filter =
                    new UISelectionEventFilter<DataContainerReference>();
                
                // The GuiTransaction topic is subscribed together with the selection filter, so it
                // is added only once too.
                if (!eventManager.IsObserverSubscribed(this, filter))
                {
                    eventManager.Subscribe(this, filter);
                    eventManager.SubscribeTopic(this, "GuiTransaction");
                }

                // first do the outline synchronizer
                if (_outlineSelectionMediator != null)
                {
                    // The outline goes first because the other synchronizers react to the outline
                    // selection events it publishes.
                    _outlineSelectionMediator.ResumeUISync();
                }

                // and then manually handle all the rest
                foreach (IViewSynchronizer sync in _syncs)
                {
                    sync.ResumeUISync();
                }

                _bSuspended = false;
            }
        }

        /// <summary>
        /// Suspend UI synching between views.
        /// </summary>
        private void SuspendUISync(bool saveCurrentSelection)
        {
            // The selection is saved even when already suspended, so a later resume re-selects the
            // newest model.
            if (saveCurrentSelection)
                _selectedModelBeforeSuspend = Addin.SelectedModel(_workspace);

            // Unlike ResumeUISync, the selection filter and transaction topic stay subscribed;
            // only the children are suspended.
            if (!_bSuspended && UIManager.Instance.EventManager != null)
            {
                // first do the outline synchronizer
                if (_outlineSelectionMediator != null)
                {
                    _outlineSelectionMediator.SuspendUISync();
                }

                // and then manually handle all the rest
                foreach (IViewSynchronizer sync in _syncs)
                {
                    sync.SuspendUISync(saveCurrentSelection);
                }

                _bSuspended = true;
            }
        }

        #region IEventObserver Members

        /// <summary>
        /// React to project topic events to ensure we never attempt to
        /// use a dead reference.
        /// </summary>
        /// <param name="eventInformation">Event being raised.</param>
        public void Receive(IEvent eventInformation)
        {
            if (eventInformation.Topic == "Project")
            {
                switch (eventInformation.Name)
                {
                    // Before the project is replaced, the selection is kept only if updates are
                    // still running; otherwise it is dropped so no view holds a reference to a
                    // project that is going away.
                    case "ProjectAboutToReplace":
                    case "ProjectAboutToRecover":
                    case "ProjectAboutToRevert":
                    case "ProjectAboutToUnarchive":
                        {
                            bool bHasActiveUpdates = Singleton<UpdateMonitor>.Instance.HasActiveUpdates();

                            SuspendUISync(bHasActiveUpdates);
                            if (!bHasActiveUpdates)
                            {
                                ClearModelSelection();
                            }
                        }
                        break;
                    case "ProjectRecovered":
                    case "ProjectReplaced":
                    case "ProjectReverted":
                    case "ProjectUnarchived":
                        // The model is re-selected before resuming; SelectSuspendedModel drops it
                        // instead if it no longer exists.
                        SelectSuspendedModel();
                        ResumeUISync();
                        break;
                }
            }
            else if (eventInformation.Topic == "DesignXplorer")
            {
                if (eventInformation.Name == "DXPreferencesAppliedEvent")
                {
                    // if DX Preferences have changed update all synchronizers
                    // so they can update their DX Units based cell values (Min/Max...)
                    foreach (IViewSynchronizer sync in _syncs)
                    {
                        sync.Update();
                    }
                }
                else if (eventInformation.Name == "DXForcePropertyViewUpdateEvent")
                {
                    //If props changed, we need to let the property view know,
                    //because it only updates its content when selection changes.
                    _bRefreshPropertyView = true;
                }
                else if (eventInformation.Name == "DXForceToSuspendUISync")
                {
                    DXForceToSuspendUISyncEvent suspendSyncEvent = eventInformation as DXForceToSuspendUISyncEvent;
                    // A missing or unknown step does nothing.
                    string sStep = (suspendSyncEvent != null) ? suspendSyncEvent.Step : string.Empty;

                    if (sStep == "End")
                    { 
                        // Here resume comes before re-selection, the reverse of the project-reload
                        // path.
                        ResumeUISync();
                        SelectSuspendedModel();
                    }
                    else if (sStep == "Start")
                    {
                        // selection
                        SuspendUISync(true);
                    }

                }

                // event for unit syscontext changes
                else if (eventInformation.Name == "DXUnitsChangedEvent")
                {
                    // While suspended the unit change is ignored; resume and re-selection push
                    // fresh values later anyway.
                    if (!_bSuspended && _propertyViewSynchronizer != null)
                    {
                        //Force prop updating
                        _propertyViewSynchronizer.Update(); //3 tabs
                    }
                }

            }

            // transactions related to GUI operations may modify the project/datamodel.
            // GUI will treat these as interruptions and execute only after
            // transactions are complete
            else if (eventInformation.Topic == "GuiTransaction")
            {   
                // The transaction source names are matched as exact strings.
                if ((eventInformation.Source == "Reset") ||
                     (eventInformation.Source == "Clear Generated Data"))
                {
                    if (eventInformation.Name == "Start")
                    {
                        // a reset or clear data operation can delete some dataobjects used
                        // for message selection in the ChartViewSynchronizer.
                        // The resume after reset events that follow could then lead to exception
                        // when dereferencing these dataobjects in SetChartSelection().
                        // This suspend/resume goes around that.
                        SuspendUISync(true);
                    }
                    else if (eventInformation.Name == "End")
                    {
                        ResumeUISync();
                        SelectSuspendedModel();
                    }
                }
                else if (_bRefreshPropertyView)
                {
                    //Force prop updating at end of all
                    //the datamodel changes (add/del chart, or rename series):
                    //this way it happens only once.
                    if (eventInformation.Name == "End")
                    {
                        // The flag is cleared before updating, so one request produces exactly one
                        // refresh, at the end of the next transaction.
                        _bRefreshPropertyView = false;

                        if (_propertyViewSynchronizer != null)
                        {
                            _propertyViewSynchronizer.Update(); //3 tabs
                        }
                    }
                }
            }
            else if (!_bSuspended)
            {
                UISelectionEvent selEvent = eventInformation as UISelectionEvent;
                // Selections from other workspaces or views are ignored; only this workspace's
                // schematic view drives the model.
                if (selEvent != null && selEvent.View.Workspace == _workspace)
                {
                    // ignore anything that isn't a schematic component selection
                    if (!selEvent.HasSelectionChange<DataContainerReference>())
                        return;
                    
                    if (!ReferenceEquals(selEvent.View, _psView))
                        return;

                    UISelection<DataContainerReference> selection = selEvent.GetSelection<DataContainerReference>();
                    if (selection == null || selection.Count == 0)
                    {
                        ClearModelSelection();
                        return;
                    }

                    // Use first item in selection
                    DataContainerReference drContainer = selection.Items[0];

                    // see if first selected item is it a DesignXplorer model task
                    DataReference drMetaModel =
                        Melmedex.DesignXplorer.Commands.Addin.GetMetaModelFromContainer(CurrentContext.AsCommandContext, drContainer);

                    if (drMetaModel != null)
                    {
                        // Synchronizers are created on the first DX model selection, so workspaces
                        // without DX never build them.
                        CreateViewSynchronizers(_workspace);
                        SetModelSelection(drMetaModel);
                    }
                    else
                    {
                        ClearModelSelection();
                    }
                }
            }
           
        }
        #endregion


        /// <summary>
        /// Sets the current model selection.
        /// </summary>
        /// <param name="justSelectedModel">Model being selected.</param>
        private void SetModelSelection(DataReference justSelectedModel)
        {
            // Switching models cleans up the previous one first; re-selecting the same model skips
            // this and only refreshes.
            if (Addin.SelectedModel(_workspace) != justSelectedModel)
            {
                //clear values of current model
                ClearModelSelection();
            }

            //new or 'reselect' of existing one
            if (Melmedex.DesignXplorer.Commands.Addin.ContainerFailedToLoad(justSelectedModel.Container))
            {
                // can't do nothing!
                return;
            }

            // The model is recorded as selected before the synchronizers run, since they may query
            // Addin.SelectedModel.
            Addin.SetSelectedModel(_workspace, justSelectedModel);

            string sCellCoordinates = Addin.GetSchematicCellCoordinates(_psView, justSelectedModel.Container);
            string sCellDisplayText = Addin.GetCellDisplayText(CurrentContext.AsQueryContext, justSelectedModel.Container);

            // first the outline synchronizer
            _outlineSelectionMediator.SetModel(justSelectedModel);

            // then everything else
            foreach (IViewSynchronizer sync in _syncs)
            {
                // Coordinates and display text are computed once and passed to every synchronizer.
                sync.SetModel(justSelectedModel, sCellCoordinates, sCellDisplayText);
            }


            // if the outline view has a selected item, make sure the rest of its family stays selected
            _outlineSelectionMediator.RefreshSelection();
        }

        /// <summary>
        /// Clears the current model selection.
        /// </summary>
        private void ClearModelSelection()
        {
            // Does nothing when no model is selected, so repeated clears cost nothing.
            if (Addin.SelectedModel(_workspace) != null) //i.e. if there's a valid sel
            {
                // first the outline synchronizer
                _outlineSelectionMediator.SetModel(null);

                // then everything else
                foreach (IViewSynchronizer sync in _syncs)
                {
                    sync.Cleanup();
                }

                Addin.SetSelectedModel(_workspace, null);
            }
        }

        /// <summary>
        /// Re-selects the model that was selected prior to a suspend UI
        /// event, if the model was not deleted as part of suspending UI.
        /// </summary>
        private void SelectSuspendedModel()
        {
            if (_selectedModelBeforeSuspend != null)
            {
                if (_selectedModelBeforeSuspend.IsAlive)
                    SetModelSelection(_selectedModelBeforeSuspend);
                else
                    ClearModelSelection();

                // Reset after use, whatever the outcome, so a later resume does not re-select it.
                _selectedModelBeforeSuspend = null;
            }
        }

        /// <summary>
        /// Helper function to create all the synchronizers we will need.
        /// </summary>
        private void CreateViewSynchronizers(Workspace workspace)
        {
            // Each synchronizer is created at most once; the _syncs order (outline, property,
            // table, chart) is the order in which SetModel, Cleanup and Update reach them.
            if (_outlineViewSynchronizer == null)
            {
                DataView dataView = workspace.GetView(
                    "Data", false) as DataView;

                _outlineViewSynchronizer = new TreeModelViewSynchronizer(dataView, _monitoringObserver);
                _syncs.Add(_outlineViewSynchronizer);
            }

            if (_propertyViewSynchronizer == null)
            {
                PropertyView propView = workspace.GetView(
                    "Property", false) as PropertyView;

                _propertyViewSynchronizer = new PropertyViewSynchronizer(propView);
                _syncs.Add(_propertyViewSynchronizer);
            }

            if (_tableViewSynchronizer == null)
            {
                TabularView tabularView = workspace.GetView(
                    "TabularDataView", false) as TabularView;

                _tableViewSynchronizer = new DataTableSynchronizer(tabularView);
                _syncs.Add(_tableViewSynchronizer);
            }

            if (_chartViewSynchronizer == null)
            {
                Melmedex.Graphics.Views.ChartView chartView = workspace.GetView(
                    "Charts", false) as Melmedex.Graphics.Views.ChartView;

                _chartViewSynchronizer = new ChartViewSynchronizer(chartView, _monitoringObserver);
                _syncs.Add(_chartViewSynchronizer);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // false: a selection saved earlier by a suspend is not overwritten during disposal.
            SuspendUISync(false);

            if (UIManager.Instance.EventManager != null)
            {
                UIManager.Instance.EventManager.Unsubscribe(this);
            }

            foreach (IViewSynchronizer sync in _syncs)
            {
                sync.Dispose();
            }

            if (_outlineSelectionMediator != null)
            {
                _outlineSelectionMediator.Dispose();
            }

        }

        #endregion

    }
}
