/*
 * Keeps one table view showing the right table model for the DesignXplorer model bound to the
 * panel and for the node selected in the DX outline. Each table model is created lazily and kept
 * in a field, and the one being shown is tracked in _pModelTableModel. SetModel stores the bound
 * model and its outline cell text, creates the table models and picks a table by model type. After
 * that, Receive handles outline selection, model update, units and preferences events. Every
 * switch of table goes through UnhookTableModel and then HookTableModel, which also manage the
 * view's ProcessGroups setting, and Cleanup, SuspendUISync and Dispose detach or release the
 * tables.
 */
using System;
using System.Diagnostics;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.DesignXplorer.DataModel;
using InternalName = Melmedex.DesignXplorer.Commands.EntityNames;

namespace Melmedex.DesignXplorer.GUI.Synchronizers
{
    /// <summary>
    /// DataTableSynchronizer is a class that interacts with <see cref="TableView"/> view
    /// and its associated <see cref="DXTableModel"/> model when a user selects
    /// a different bound model or a different DX outline panel selection.
    /// </summary>
    public sealed class DataTableSynchronizer : IEventObserver, IViewSynchronizer, IDisposable
    {
        /// <summary>
        /// Its Workspace is compared with each selection event's view, so that only outline
        /// selections from the same workspace change this table.
        /// </summary>
        readonly TableView _view;					    // client/observer
        /// <summary>
        /// The bound model set by SetModel and cleared by Cleanup; while it is null, Receive
        /// ignores both selection and model update events.
        /// </summary>
        DataReference _model;						    // client/observer
        /// <summary>
        /// Used for raw or tabular data and for entity-specific tables, and also serves as the
        /// default correlation table; it is created by CreateModels together with the other table
        /// models below.
        /// </summary>
        DXTableModel _dxTableModel;		            // observer
        DomainTableModel _domainTableModel;
        TolerancesTableModel _tolerancesTableModel;
        CandidatesTableModel _candidatesTableModel;
        ObjectivesTableModel _objectivesTableModel;
        OptimizationTableModel _optimizationTableModel;
        CorrelationFilteringTableModel _correlationFilteringTableModel;
        GoodnessOfFitTableModel _goodnessOfFitTableModel;
        RomBuilderTableModel _rombuilderTableModel;

        /// <summary>
        /// The table model currently hooked into the view, or null when none is hooked; the
        /// Activate methods compare it by reference with the fields above to decide whether to
        /// rehook or only refresh.
        /// </summary>
        TableModel _pModelTableModel;

        /// <summary>
        /// Outline cell coordinates and display text of the bound model, given by SetModel and
        /// reset to empty by Cleanup; they are combined by Addin.BuildLabelForSchematicSelection
        /// into the Label shown by the table models.
        /// </summary>
        string _modelCellCoordinates = string.Empty;
        string _modelCellDisplayText = string.Empty;

        /// <summary>
        /// The view's ProcessGroups value captured by HookTableModel before it forces grouping on,
        /// and restored by UnhookTableModel when the view falls back to a table that is not one of
        /// ours.
        /// </summary>
        bool _savedProcessGroups;

        //============================ constructor ======================================

        /// <summary>
        /// Constructor: don't set up any tables yet, since we want to wait
        /// until eventually someone selects something before opening the table view
        /// </summary>
        /// <param name="view">The table view to synchronize with this one</param>
        internal DataTableSynchronizer( TableView view )
        {
            // No table model is created here; CreateModels runs on the first DesignXplorer topic
            // event or on SetModel.
            _view = view;

            // Register to events of interest
            UIManager.Instance.EventManager.Subscribe(this, new DXModelUpdatedEventFilter());
            // Each filter limits delivery to one event type, and Receive tells the types apart
            // with casts.
            UIManager.Instance.EventManager.Subscribe(this, new DXOutlineSelectionChangedEventFilter());
            UIManager.Instance.EventManager.Subscribe(this, new DXUnitsChangedEventFilter());
            UIManager.Instance.EventManager.Subscribe(this, new DXPreferencesAppliedEventFilter());
        }

        //============================ IEventObserver Members =============================

        /// <summary>
        /// Receive(IEvent) synchronizes the UI (tables) with application events.
        /// The DataTableSynchronizer synchronizes the tables view with outline
        /// selection changes, model updates, and units or preferences changes.
        /// </summary>
        /// <param name="eventInformation">Event information to record.</param>
        public void Receive(IEvent eventInformation)
        {
            // Any event on this topic ensures the table models exist; CreateModels only fills
            // fields that are still null, so repeated calls create nothing new.
            if (eventInformation.Topic == "DesignXplorer")
            {
                CreateModels();
            }

            // when DX tree's node selection changed
            DXOutlineSelectionChangedEvent e =
                    eventInformation as DXOutlineSelectionChangedEvent;
            // Selection events from other workspaces fall through to the else branch, where their
            // casts to the other event types fail and nothing happens.
            if (e != null && e.View.Workspace == _view.Workspace)
            {
                // Source holds the name of a DXTreeNodeTagStatus value; a Cleared selection leaves
                // the view with no table of ours.
                if (e.Source == DXTreeNodeTag.DXTreeNodeTagStatus.Cleared.ToString())
                {
                    UnhookTableModel();
                    return;
                }

                // Any status other than Selected is ignored here.
                if (e.Source == DXTreeNodeTag.DXTreeNodeTagStatus.Selected.ToString() == false)
                    return;

                // Without a bound model there is no MetaModel to give a table, so the selection is
                // ignored until SetModel runs. A non-null _model also means SetModel has already
                // run CreateModels, so the table fields used below are set.
                if (_model == null)
                    return;
                // Optimization, correlation, response surface and ROM builder models each pick
                // their own table; every other model type is driven by the entity behind the
                // selected node.
                if (_model.Type == Schema._OptimizationModel)
                {
                    ActivateOptimizationModel(e);
                }
                else if (_model.Type == Schema._CorrelationModel)
                {
                    ActivateCorrelationModel(e);
                }
                else if (_model.Type == Schema._ResponseSurfaceModel)
                {
                    ActivateResponseSurfaceModel(e);
                }
                else if (_model.Type == Schema._RomBuilder)
                {
                    ActivateRomBuilderModel(e);
                }
                else
                {
                    // Only a node with a table entity that is still alive can show a table; dead
                    // entities are ignored without changing the hooked table.
                    if (e.SelectedNode.Table != null && e.SelectedNode.Table.Entity != null)
                    {
                        DataReference selectedEntity = e.SelectedNode.Table.Entity;
                        if (selectedEntity != null && selectedEntity.IsAlive)
                        {
                            if (selectedEntity.Type == Schema._GoodnessOfFit)
                            {
                                ActivateGoodnessOfFitTableModel(selectedEntity);
                                return;
                            }

                            // The DX table is reused if it is already hooked, and only its
                            // MetaModel and selected entity are replaced, with the entity's
                            // DisplayText fetched synchronously.
                            if (_pModelTableModel != _dxTableModel)
                            {
                                UnhookTableModel();
                                HookTableModel(_dxTableModel);
                            }

                            _dxTableModel.MetaModel = _model;
                            _dxTableModel.SetOutlineSelectedEntity(selectedEntity, e.CoordinateLabel, 
                                GetEntityPropertyQuery.InvokeAndWait(
                                    CurrentContext.AsQueryContext, selectedEntity, "DisplayText") as string);
                        }
                    }

                    else
                    {
                        // A DOE model node without a table entity falls back to the full model
                        // activation, which for a DOE model shows the tabular data table.
                        if (_model.Type == Schema._DOEModel)
                        {
                            // Come here when 1 of the GenericDOE node is selected immediately after loading the DOE component system
                            ActivateModel();
                        }
                        else
                        {
                            UnhookTableModel();								// no table
                        }
                    }
                }
            }
            else
            {
                // When the selected DX model is updated
                DXModelUpdatedEvent evt = eventInformation as DXModelUpdatedEvent;
                if (evt != null)
                {
                    // An event that names no model applies to whatever is bound; one that names a
                    // different model is ignored.
                    if (_model == null || (evt.Model != null && _model != evt.Model))
                        return;

                    // Which refresh runs depends on the table shown: the domain table reacts only
                    // to input parameter changes, for which the outline selection is rebuilt; any
                    // other source falls through to Update.
                    if (_pModelTableModel == _domainTableModel)
                    {
                        if (evt.Source == "ModelContainer.Receive(InputParam change)")
                        {
                            ProcessChangeOfOptimizationModel();
                            return;
                        }
                    }
                    else if (_pModelTableModel == _tolerancesTableModel)
                    {
                        _tolerancesTableModel.RefreshData();
                    }
                    else if (_pModelTableModel == _dxTableModel)
                    {
                        // If the DX table cannot refresh for this model, only an input parameter
                        // change on an optimization model does anything, by rebuilding the
                        // optimization table from the current selection; Update is skipped in both
                        // cases.
                        if (_dxTableModel.CanRefreshData(_model))
                        {
                            // The second argument is true only for events that name no specific
                            // model.
                            _dxTableModel.RefreshData(!evt.RefreshOnly, evt.Model == null ? true : false);
                        }
                        else
                        {
                            if (_model.Type == Schema._OptimizationModel &&
                                evt.Source == "ModelContainer.Receive(InputParam change)")
                            {
                                ProcessChangeOfOptimizationModel();
                            }

                            return;
                        }
                    }
                    // The table shown is refreshed or notified once more by Update, after any
                    // table-specific refresh above.
                    Update();
                }

                // Units or Preferences changed
                else
                {
                    // Units and preference changes keep the current table and only refresh what it
                    // shows.
                    bool isPreferenceChanged = eventInformation is DXUnitsChangedEvent ||
                        eventInformation is DXPreferencesAppliedEvent;

                    if (isPreferenceChanged)
                        Update();
                }
            }
        }

        /// <summary>
        /// Makes model the tracked and displayed table and forces group processing on.
        /// _pModelTableModel is assigned even when model is null, in which case the view is
        /// untouched and false is returned; callers ignore the result.
        /// </summary>
        bool HookTableModel(TableModel model)
        {
            _pModelTableModel = model;
            if (model != null)
            {
                // Save ProcessGroups setting - if not already displaying our own table
                if (!(_view.TableModel is DXTableModel) && !(_view.TableModel is CandidatesTableModel))
                {
                    // The setting is saved only when the view shows a table that is not a DX or
                    // candidates table; switching between our own tables, which always have
                    // grouping on, would otherwise overwrite the saved value with true.
                    _savedProcessGroups = _view.ProcessGroups;
                }

                // Process groups only if DX is hooked
                _view.TableModel = model;
                // An UPDATE notification right after hooking makes the view redraw from the new
                // model.
                _view.ProcessGroups = true;

                // Blank slate!
                model.NotifyObservers(ViewModelEvent.UPDATE);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Detaches the tracked table from the view, restores ProcessGroups if that table was the
        /// one displayed, clears the MetaModel of DX-style tables and forgets the tracked table.
        /// Calling it with nothing hooked does nothing, so every Activate path can call it first.
        /// </summary>
        void UnhookTableModel()
        {
            if (_pModelTableModel == null)
                return;

            // This must be read before unhooking, because _view.TableModel is checked again
            // afterwards to see what the view falls back to.
            bool currentModel = _pModelTableModel == _view.TableModel;
            _view.UnhookViewModel(_pModelTableModel);

            if (currentModel)
            {
                // When the view falls back to the DX or candidates table, grouping stays on; any
                // other table gets back the setting saved by HookTableModel.
                if ((_view.TableModel == _dxTableModel) ||
                    (_view.TableModel == _candidatesTableModel))
                {
                    _view.ProcessGroups = true;
                }
                else
                {
                    _view.ProcessGroups = _savedProcessGroups;
                }
            }

            IDXTableModel dxModel = _pModelTableModel as IDXTableModel;
            if (dxModel != null)
            {
                // Clearing MetaModel releases the link to the bound model, whatever the concrete
                // table type.
                dxModel.MetaModel = null;
            }
    
            _pModelTableModel = null;
        }

        /// <summary>
        /// Picks the table for the bound model as a whole, without using an outline selection
        /// event; called by SetModel and for DOE nodes that have no table entity. Optimization and
        /// response surface models rebuild a selection from the workspace's Data view, correlation
        /// models get the filtering table, and every other type gets the tabular data table.
        /// </summary>
        void ActivateModel()
        {
            if (_model.Type == Schema._OptimizationModel)
            {
                ProcessChangeOfOptimizationModel();
            }
            else if (_model.Type == Schema._CorrelationModel)
            {
                ActivateCorrelationModel(null);
            }
            else if (_model.Type == Schema._ResponseSurfaceModel)
            {
                // No DXOutlineSelectionChanged comes when a ResponseSurface component system
                // is just added to project. So, we create it.

                DXOutlineSelectionChangedEvent selectionEvent = null;
                try
                {
                    // The selection is read from the workspace's Data view and wrapped in a new
                    // selection event so that the normal response surface logic can run. Any
                    // exception leaves selectionEvent null, and ActivateResponseSurfaceModel then
                    // does nothing.
                    DataView view = ((View)_view).Workspace.GetView("Data", true) as DataView;
                    if (view != null)
                    {
                        string coordinates = Addin.GetOutlineSelectedCellCoordinates(view);
                        UISelection<DXTreeNodeTag> selection =
                            view.GetSelection<DXTreeNodeTag>();
                        if (selection.Count > 0)
                            selectionEvent = new DXOutlineSelectionChangedEvent(view, selection[0], _model,
                                coordinates, "ModelContainer.Receive(InputParam change)");
                    }
                }
                catch (Exception)
                {
                }

                ActivateResponseSurfaceModel(selectionEvent);
            }
            else
            {
                ActivateTabularDataModel();
            }
        }

        /// <summary>
        /// Always rehooks the DX table, even when it is already shown, after copying the outline
        /// cell coordinates and text into it; MetaModel is set after hooking.
        /// </summary>
        void ActivateTabularDataModel()
        {
            UnhookTableModel();

            _dxTableModel.ModelCellCoordinates = _modelCellCoordinates;
            _dxTableModel.ModelCellDisplayText = _modelCellDisplayText;
            HookTableModel(_dxTableModel);

            _dxTableModel.MetaModel = _model;
        }

        /// <summary>
        /// Creates only missing table models, so it can run on every DesignXplorer event and in
        /// every SetModel; all Activate methods depend on it having run first.
        /// </summary>
        void CreateModels()
        {
            if (_dxTableModel == null)
                _dxTableModel = new DXTableModel();
            if (_domainTableModel == null)
                _domainTableModel = new DomainTableModel();
            if (_tolerancesTableModel == null)
                _tolerancesTableModel = new TolerancesTableModel();
            if (_candidatesTableModel == null)
                _candidatesTableModel = new CandidatesTableModel();
            if (_objectivesTableModel == null)
                _objectivesTableModel = new ObjectivesTableModel();
            if (_optimizationTableModel == null)
                _optimizationTableModel = new OptimizationTableModel();
            if (_correlationFilteringTableModel == null)
                _correlationFilteringTableModel = new CorrelationFilteringTableModel();
            if (_goodnessOfFitTableModel == null)
                _goodnessOfFitTableModel = new GoodnessOfFitTableModel();
            if (_rombuilderTableModel == null)
                _rombuilderTableModel = new RomBuilderTableModel();
        }

        /// <summary>
        /// Chooses an optimization table from the selected node's table string and entity type. For
        /// example, a node whose table string is ObjectivesAndConstraints gets the objectives
        /// table, and an editable input parameter that is discrete or continuous with levels gets
        /// the DX table. Other input parameters and parameter relationships get the domain table,
        /// parametric tables get the raw data or candidates table, and every other case, including
        /// no event or no table, gets the default optimization table.
        /// </summary>
        private void ActivateOptimizationModel(DXOutlineSelectionChangedEvent selectionEvent)
        {
            string label = Addin.BuildLabelForSchematicSelection(
                _modelCellCoordinates, _modelCellDisplayText);

            if (selectionEvent != null)
            {
                if (selectionEvent.SelectedNode.Table != null)
                {
                    if (selectionEvent.SelectedNode.TableViewEntityType == Schema._OptimizationModel)
                    {
                        // No DXOutline event happens when an optimization model is added to
                        // an empty project, so we would never see this code path in that case.
                        ActivateDefaultOptimizationModel(label);
                    }
                    else if (selectionEvent.SelectedNode.Table.String == "ObjectivesAndConstraints" ||
                        selectionEvent.SelectedNode.TableViewEntityType == Schema._OptimizationCriterion)
                    {
                        // Same hook-or-refresh pattern as the other tables: a table that is not
                        // hooked is unhooked from the previous one, given MetaModel and Label,
                        // then hooked. If it is already hooked, it is only refreshed when the
                        // bound model changed, so a repeated selection of the same node leaves it
                        // alone.
                        if (_pModelTableModel != _objectivesTableModel)
                        {
                            UnhookTableModel();
                            _objectivesTableModel.MetaModel = _model;
                            _objectivesTableModel.Label = label;
                            HookTableModel(_objectivesTableModel);
                        }
                        else if (_objectivesTableModel.MetaModel != _model)
                        {
                            _objectivesTableModel.MetaModel = _model;
                            _objectivesTableModel.Label = label;
                            _objectivesTableModel.NotifyObservers(ViewModelEvent.UPDATE);
                        }
                    }
                    else if (selectionEvent.SelectedNode.Table.String == "dxinputparameters" ||
                            selectionEvent.SelectedNode.Table.String == "ParameterRelationships" ||
                        selectionEvent.SelectedNode.TableViewEntityType == Schema._InputParameter ||
                        selectionEvent.SelectedNode.TableViewEntityType == Schema._ParameterRelationship)
                    {
                        // Display Parameter Initial Conditions
                        if (selectionEvent.SelectedNode.TableViewEntityType == Schema._InputParameter)
                        {
                            // The entity behind the selected node is bound as an input parameter
                            // so its editability and nature can decide between the DX table and
                            // the domain table.
                            InputParameterDataObject ip = CurrentContext.AsQueryContext.Project.TryBind<InputParameterDataObject>(
                                                                                                  selectionEvent.SelectedNode.Table.Entity);
                            if (ip.IsEditable && ip.IsDiscreteOrContinuousUsingLevels)
                            {
                                if (_pModelTableModel != _dxTableModel)
                                {
                                    UnhookTableModel();
                                    HookTableModel(_dxTableModel);
                                    _dxTableModel.MetaModel = _model;
                                }

                                _dxTableModel.SetOutlineSelectedEntity(selectionEvent.SelectedNode.Table.Entity, selectionEvent.CoordinateLabel,
                                    GetEntityPropertyQuery.InvokeAndWait(
                                        CurrentContext.AsQueryContext, selectionEvent.SelectedNode.Table.Entity, "DisplayText") as string);

                                // Returning here keeps the domain table logic below from replacing
                                // the DX table.
                                return;
                            }
                        }

                        // Initial Conditions
                        if (_pModelTableModel != _domainTableModel)
                        {
                            UnhookTableModel();
                            _domainTableModel.MetaModel = _model;
                            _domainTableModel.Label = label;
                            HookTableModel(_domainTableModel);

                        }
                        else if (_domainTableModel.MetaModel != _model)
                        {
                            _domainTableModel.MetaModel = _model;
                            _domainTableModel.Label = label;
                            _domainTableModel.NotifyObservers(ViewModelEvent.UPDATE);
                        }
                    }
                    else if (selectionEvent.SelectedNode.TableViewEntityType == Schema._ParametricTable)
                    {
                        // Raw Data table
                        if (selectionEvent.SelectedNode.Table.Entity.Name == InternalName.RawDataTable)
                        {
                            // The parametric table whose name equals the raw data table name goes
                            // to the tabular data table; any other parametric table is treated as
                            // candidates.
                            ActivateTabularDataModel();
                        }
                        // Candidates
                        else if (_pModelTableModel != _candidatesTableModel)
                        {
                            UnhookTableModel();
                            _candidatesTableModel.MetaModel = _model;
                            _candidatesTableModel.Label = label;
                            HookTableModel(_candidatesTableModel);
                        }
                        else if (_candidatesTableModel.MetaModel != _model)
                        {
                            _candidatesTableModel.MetaModel = _model;
                            _candidatesTableModel.Label = label;
                            _candidatesTableModel.NotifyObservers(ViewModelEvent.UPDATE);
                        }
                    }
                    else
                    {
                        ActivateDefaultOptimizationModel(label);
                    }
                }
                else  // case: when XYData or XYDiagram(MSDChart) is selected 
                {
                    ActivateDefaultOptimizationModel(label);
                }
            }
            else
            {
                ActivateDefaultOptimizationModel(label);
            }
        }

        /// <summary>
        /// Chooses a response surface table from the selected node: goodness of fit entities get
        /// the goodness of fit table, other table view entities get the DX table, and the
        /// _tolerances node gets the tolerances table if the model has one. A null event, or a node
        /// that matches none of these, leaves the current table as it is, while a node with no
        /// table unhooks it.
        /// </summary>
        void ActivateResponseSurfaceModel(DXOutlineSelectionChangedEvent selectionEvent)
        {
            string label = Addin.BuildLabelForSchematicSelection(
                _modelCellCoordinates, _modelCellDisplayText);

            if (selectionEvent != null)
            {
                if (selectionEvent.SelectedNode.Table == null)
                {
                    UnhookTableModel();
                    return;
                }

                if (selectionEvent.SelectedNode.HasTableViewEntity())
                {
                    if (selectionEvent.SelectedNode.TableViewEntityType == Schema._GoodnessOfFit)
                    {
                        // The goodness of fit table is also refreshed when a different goodness of
                        // fit entity is selected under the same model, not only when the model
                        // changes.
                        if (_pModelTableModel != _goodnessOfFitTableModel)
                        {
                            UnhookTableModel();
                            _goodnessOfFitTableModel.MetaModel = _model;
                            _goodnessOfFitTableModel.GoodnessOfFit = selectionEvent.SelectedNode.Table.Entity;
                            _goodnessOfFitTableModel.Label = label;
                            HookTableModel(_goodnessOfFitTableModel);
                        }
                        else if (_goodnessOfFitTableModel.GoodnessOfFit != selectionEvent.SelectedNode.Table.Entity)
                        {
                            _goodnessOfFitTableModel.MetaModel = _model;
                            _goodnessOfFitTableModel.GoodnessOfFit = selectionEvent.SelectedNode.Table.Entity;
                            _goodnessOfFitTableModel.Label = label;
                            _goodnessOfFitTableModel.NotifyObservers(ViewModelEvent.UPDATE);
                        }
                    }
                    else // Raw data
                    {
                        if (_pModelTableModel != _dxTableModel)
                        {
                            UnhookTableModel();
                            HookTableModel(_dxTableModel);
                            _dxTableModel.MetaModel = _model;
                        }

                        _dxTableModel.SetOutlineSelectedEntity(selectionEvent.SelectedNode.Table.Entity, selectionEvent.CoordinateLabel,
                            GetEntityPropertyQuery.InvokeAndWait(
                                CurrentContext.AsQueryContext, selectionEvent.SelectedNode.Table.Entity, "DisplayText") as string);
                    }
                }
                else if (selectionEvent.SelectedNode.Table.String == "_tolerances")
                {
                    // The bound model is bound as a response surface data object only to ask
                    // whether a tolerance table exists; without one, no table is shown.
                    ResponseSurfaceModelDataObject rsdo =
                        CurrentContext.AsCommandContext.Project.TryBind<ResponseSurfaceModelDataObject>(_model);

                    if (rsdo.HasToleranceTable())
                    {
                        // An already hooked tolerances table is left as it is, with no MetaModel
                        // or Label update.
                        if (_pModelTableModel != _tolerancesTableModel)
                        {
                            UnhookTableModel();
                            _tolerancesTableModel.MetaModel = _model;
                            _tolerancesTableModel.Label = label;
                            HookTableModel(_tolerancesTableModel);
                        }
                    }
                    else
                    {
                        UnhookTableModel();
                    }
                }
            }
        }

        /// <summary>
        /// A ROM builder model always shows the ROM builder table, whatever node is selected, so
        /// the selection event is not read.
        /// </summary>
        void ActivateRomBuilderModel(DXOutlineSelectionChangedEvent selectionEvent)
        {
            string label = Addin.BuildLabelForSchematicSelection(
                            _modelCellCoordinates, _modelCellDisplayText);

            if (_pModelTableModel != _rombuilderTableModel)
            {
                UnhookTableModel();
                _rombuilderTableModel.MetaModel = _model;
                _rombuilderTableModel.Label = label;
                HookTableModel(_rombuilderTableModel);
            }
            else if (_rombuilderTableModel.MetaModel != _model)
            {
                _rombuilderTableModel.MetaModel = _model;
                _rombuilderTableModel.Label = label;
                _rombuilderTableModel.NotifyObservers(ViewModelEvent.UPDATE);
            }
        }

        /// <summary>
        /// Rebuilds a selection event from the workspace's Data view, labelled as an input
        /// parameter change, and passes it to ActivateOptimizationModel. If the view, the selection
        /// or any call fails, the event stays null and the default optimization table is chosen.
        /// </summary>
        void ProcessChangeOfOptimizationModel()
        {
            // we re-create a Event for ProcessChangeOfOptimizationModel()
            // because the current selection in DX Tree is not the same as the current selection now
            // in UIManager.

            DXOutlineSelectionChangedEvent selectionEvent = null;
            try
            {
                DataView view = ((View)_view).Workspace.GetView("Data", true) as DataView;
                if (view != null)
                {
                    string coordinates = Addin.GetOutlineSelectedCellCoordinates(view);
                    UISelection<DXTreeNodeTag> selection =
                        view.GetSelection<DXTreeNodeTag>();
                    // Only the first selected outline node is used.
                    if (selection.Count > 0)
                        selectionEvent = new DXOutlineSelectionChangedEvent(view, selection[0], _model,
                            coordinates, "ModelContainer.Receive(InputParam change)");
                }
            }
            catch (Exception)
            {
                selectionEvent = null;
            }

            ActivateOptimizationModel(selectionEvent);
        }

        /// <summary>
        /// Hooks the overall optimization table, or refreshes it with the new label when the bound
        /// model changed.
        /// </summary>
        private void ActivateDefaultOptimizationModel(string label)
        {
            if (_pModelTableModel != _optimizationTableModel)
            {
                UnhookTableModel();
                _optimizationTableModel.MetaModel = _model;
                _optimizationTableModel.Label = label;
                HookTableModel(_optimizationTableModel);
            }
            else if (_optimizationTableModel.MetaModel != _model)
            {
                _optimizationTableModel.MetaModel = _model;
                _optimizationTableModel.Label = label;
                _optimizationTableModel.NotifyObservers(ViewModelEvent.UPDATE);
            }
        }

        /// <summary>
        /// Chooses a correlation table. Parametric tables and the correlation matrix, determination
        /// matrix and scatter charts use the DX table through ActivateDefaultCorrelationModel, and
        /// input parameters of Default nature use the DX table for editing default values.
        /// Everything else, including a null event, a null entity and non-default input parameters,
        /// gets the correlation filtering table.
        /// </summary>
        void ActivateCorrelationModel(DXOutlineSelectionChangedEvent selectionEvent)
        {
            string label = Addin.BuildLabelForSchematicSelection(
                _modelCellCoordinates, _modelCellDisplayText);

            if (selectionEvent != null)
            {
                if (selectionEvent.SelectedNode.Table == null)
                {
                    UnhookTableModel();
                    return;
                }

                DataReference selectedEntity = selectionEvent.SelectedNode.Table.Entity;

                if (selectedEntity != null)
                {
                    bool useCurrentModel = false;

                    if (selectedEntity.Type == Schema._ParametricTable ||
                       selectedEntity.Type == Schema._CorrelationMatrixChart ||
                       selectedEntity.Type == Schema._DeterminationMatrixChart ||
                       selectedEntity.Type == Schema._CorrelationScatterChart)
                    {
                        useCurrentModel = true;
                    }
                    else if (selectedEntity.Type == Schema._InputParameter)
                    {
                        // Editable Default values
                        InputParameterDataObject ip = CurrentContext.AsCommandContext.Project.TryBind<InputParameterDataObject>(selectedEntity);
                        // This branch always unhooks and rehooks the DX table, even if it is
                        // already shown, so its selected entity is replaced and a fresh UPDATE is
                        // sent.
                        if(ip.Nature == InputParameterDataObject.enumParameterNature.Default)
                        {
                            // Unhooked first, like the other branches.
                            UnhookTableModel();
                            HookTableModel(_dxTableModel);
                            _dxTableModel.MetaModel = _model;

                            _dxTableModel.SetOutlineSelectedEntity(selectedEntity, selectionEvent.CoordinateLabel,
                                 GetEntityPropertyQuery.InvokeAndWait(
                                     CurrentContext.AsQueryContext, selectedEntity, "DisplayText") as string);

                            return;
                        }
                    }

                    if (useCurrentModel)
                    {
                        ActivateDefaultCorrelationModel(selectedEntity);
                        return;
                    }
                }
            }

            // NOT the same as OPTIMIZATION!
            if (_pModelTableModel != _correlationFilteringTableModel)
            {
                UnhookTableModel();
                _correlationFilteringTableModel.MetaModel = _model;
                _correlationFilteringTableModel.Label = label;
                HookTableModel(_correlationFilteringTableModel);
            }
            else if (_correlationFilteringTableModel.MetaModel != _model)
            {
                _correlationFilteringTableModel.MetaModel = _model;
                _correlationFilteringTableModel.Label = label;
                _correlationFilteringTableModel.NotifyObservers(ViewModelEvent.UPDATE);
            }
        }

        /// <summary>
        /// Shows the DX table for a correlation chart or parametric table. The table is rehooked
        /// only when it was not shown or the newly selected entity's type differs from the previous
        /// one; it is refreshed in place when the bound model changed. For example, moving from one
        /// scatter chart to another leaves the table as it is, while moving from a matrix chart to
        /// a scatter chart rehooks it with the new entity.
        /// </summary>
        private void ActivateDefaultCorrelationModel(DataReference selectedEntity)
        {
            // Default Correlations tables
            if (_pModelTableModel != _dxTableModel)
            {
                UnhookTableModel();
                _dxTableModel.OutlineSelectedEntity = selectedEntity;
                _dxTableModel.ModelCellCoordinates = _modelCellCoordinates;
                _dxTableModel.ModelCellDisplayText = _modelCellDisplayText;

                // Here MetaModel is set before hooking, so the UPDATE sent by HookTableModel
                // already sees the bound model.
                _dxTableModel.MetaModel = _model;
                HookTableModel(_dxTableModel);
            }
            else if (_dxTableModel.MetaModel != _model)
            {
                _dxTableModel.MetaModel = _model;
                _dxTableModel.NotifyObservers(ViewModelEvent.UPDATE);
            }
            else if (selectedEntity != _dxTableModel.OutlineSelectedEntity)
            {
                // only if the type is changed
                if (selectedEntity == null || _dxTableModel.OutlineSelectedEntity == null ||
                    selectedEntity.Type != _dxTableModel.OutlineSelectedEntity.Type)
                {
                    UnhookTableModel();
                    _dxTableModel.OutlineSelectedEntity = selectedEntity;
                    _dxTableModel.MetaModel = _model;
                    HookTableModel(_dxTableModel);
                }
            }
        }

        /// <summary>
        /// Hooks the goodness of fit table for an entity chosen outside the response surface path,
        /// without setting a Label. When that table is already shown with another entity, it is
        /// rehooked only if either entity is null or the new entity's type is not goodness of fit.
        /// </summary>
        void ActivateGoodnessOfFitTableModel(DataReference selectedEntity)
        {
            if (_pModelTableModel != _goodnessOfFitTableModel)
            {
                UnhookTableModel();
                _goodnessOfFitTableModel.MetaModel = _model;
                _goodnessOfFitTableModel.GoodnessOfFit = selectedEntity;
                HookTableModel(_goodnessOfFitTableModel);
            }
            else if (selectedEntity != _goodnessOfFitTableModel.GoodnessOfFit)
            {
                // only if the entity is not a goodness of fit
                if (selectedEntity == null || _goodnessOfFitTableModel.GoodnessOfFit == null ||
                    selectedEntity.Type != Schema._GoodnessOfFit)
                {
                    UnhookTableModel();
                    _goodnessOfFitTableModel.MetaModel = _model;
                    _goodnessOfFitTableModel.GoodnessOfFit = selectedEntity;
                    HookTableModel(_goodnessOfFitTableModel);
                }
            }
        }

        //============================ IViewSynchronizer Members =============================
        /// <summary>
        /// Called by the component framework when the panel is bound to a different model.
        /// </summary>
        /// <param name="model">The new (bound) model for this panel.</param>
        /// <param name="cellCoordinates">The outline cell coordinate.</param>
        /// <param name="cellDisplayText">This text display in the outline cell.</param>
        public void SetModel(DataReference model, string cellCoordinates, string cellDisplayText)
        {
            // A null model is rejected before any state changes, so the previous binding stays
            // intact.
            if (model == null)
                throw new ArgumentNullException("model");
            _model = model;
            _modelCellCoordinates = cellCoordinates;
            _modelCellDisplayText = cellDisplayText;

            // The table models must exist before ActivateModel, which uses them and the cell text
            // stored above.
            CreateModels();
            ActivateModel();
        }

        /// <summary>
        /// Cleanup is called to disassociate the view from its model as part of closing.
        /// Cleanup unregisters for events, but does not Dispose of the
        /// synchronizer. The owner of this object calls Dispose.
        /// </summary>
        public void Cleanup()
        {
            // With _model null, Receive ignores later selection and model update events until
            // SetModel binds a new model.
            _model = null;

            // back to N/A when the Table's ComponentSystem is closed.
            _modelCellCoordinates = string.Empty;
            _modelCellDisplayText = string.Empty;

            CleanupDataTableView();
        }

        /// <summary>
        /// Unhooks the displayed table and clears MetaModel on the table models that exist; null
        /// checks are needed because the models are created lazily. The table models are kept, so a
        /// later SetModel or selection can hook them again.
        /// </summary>
        private void CleanupDataTableView()
        {
            // Unhook event observers
            UnhookTableModel();

            if (_dxTableModel != null)
                _dxTableModel.MetaModel = null;
            if (_domainTableModel != null)
                _domainTableModel.MetaModel = null;
            if (_tolerancesTableModel != null)
                _tolerancesTableModel.MetaModel = null;
            if (_candidatesTableModel != null)
                _candidatesTableModel.MetaModel = null;
            if (_objectivesTableModel != null)
                _objectivesTableModel.MetaModel = null;
            if (_optimizationTableModel != null)
                _optimizationTableModel.MetaModel = null;
            if (_correlationFilteringTableModel != null)
                _correlationFilteringTableModel.MetaModel = null;
            if (_rombuilderTableModel != null)
                _rombuilderTableModel.MetaModel = null;
        }

        /// <summary>
        /// Update notifies the view and indirectly - its model - that something
        /// about a particular entity changed, for example, its name. Wherever a
        /// view shows another type of property (like color or line thickness),
        /// these views must be notified of changes as well.
        /// </summary>
        public void Update()
        {
            // IDXTableModel tables reload their data; any other table, including one not hooked by
            // this class, only gets an UPDATE notification.
            if (_view != null && _view.TableModel != null)
            {
                IDXTableModel dxModel = _view.TableModel as IDXTableModel;
                if (dxModel != null)
                {
                    dxModel.RefreshData();
                }
                else
                {
                    _view.TableModel.NotifyObservers(ViewModelEvent.UPDATE);
                }
            }
        }

        /// <summary>
        /// Temporarily suspends any synchronization of the model with the UI.
        /// This enables the UI to be updated without triggering a notification
        /// event that will update the model and trigger another UI update notification
        /// which will again update the model - and so on until Melmedex does something
        /// to break the infinite recursion.
        /// </summary>
        /// <param name="saveCurrentSelection">Whether to save the current selection
        /// of the UI. When ResumeUISync is called, the selection will be restored to
        /// what it was when this method was called iff saveCurrentSelection is true.</param>
        /// <seealso cref="Melmedex.DesignXplorer.GUI.Synchronizers.DataTableSynchronizer.ResumeUISync"/>
        public void SuspendUISync(bool saveCurrentSelection)
        {
            // Suspending detaches the table and clears the MetaModels but keeps _model and the
            // cell text, so a later selection or model update can hook a table again.
            CleanupDataTableView();
        }

        /// <summary>
        /// Resumes any synchronization of the model with the UI temporarily
        /// suspended with SuspendUISync.
        /// </summary>
        public void ResumeUISync()
        {
            // nothing to do...
        }

        /// <summary>
        /// Disposes any owned resources.
        /// </summary>
        public void Dispose()
        {
            // Unsubscribing first stops events from arriving while the table models below are
            // being disposed.
            if (UIManager.Instance.EventManager != null)
                UIManager.Instance.EventManager.Unsubscribe(this);

            // Views
            if (_dxTableModel != null)
            {
                // Only the table models that were created are disposed; each is null until
                // CreateModels has run.
                _dxTableModel.Dispose();
            }
            if (_domainTableModel != null)
            {
                _domainTableModel.Dispose();
            }
            if (_tolerancesTableModel != null)
            {
                _tolerancesTableModel.Dispose();
            }
            if (_candidatesTableModel != null)
            {
                _candidatesTableModel.Dispose();
            }
            if (_objectivesTableModel != null)
            {
                _objectivesTableModel.Dispose();
            }
            if (_optimizationTableModel != null)
            {
                _optimizationTableModel.Dispose();
            }
            if (_correlationFilteringTableModel != null)
            {
                _correlationFilteringTableModel.Dispose();
            }
            if (_goodnessOfFitTableModel != null)
            {
                _goodnessOfFitTableModel.Dispose();
            }
            if (_rombuilderTableModel != null)
            {
                _rombuilderTableModel.Dispose();
            }
        }
    }
}
