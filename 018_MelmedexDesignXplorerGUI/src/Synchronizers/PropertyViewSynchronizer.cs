/*
 * Keeps a property view's table model in step with the current selection. A selection arrives in
 * one of two ways: SetModel supplies a schematic model, or outline-selection events fill a list of
 * selected entities. _activeViewName decides which of the two drives the view. Receive filters
 * incoming events by type and workspace, then calls UpdatePropertyView. That method gathers the
 * live entities to show and removes stale rows from the shared DataReferenceTableModel. It then
 * detaches whichever of its own three table models the view holds and, when there is something to
 * show, binds one of them according to the first entity's type. Dispose unsubscribes this object
 * and disposes the three models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.UI;
using Melmedex.UI.Views;

namespace Melmedex.DesignXplorer.GUI.Synchronizers
{
    public sealed class PropertyViewSynchronizer : IEventObserver, IViewSynchronizer, IDisposable
    {
        #region Fields

        /// <summary>
        /// Schematic model set by SetModel and reset to null by Cleanup. It is also passed as the
        /// meta model to the navigator and compound table, and matched against ModelUpdated events.
        /// </summary>
        private DataReference _model;
        /// <summary>
        /// These two strings build the shared table's label when no entity is shown.
        /// </summary>
        private string _modelCellCoordinates = string.Empty;
        private string _modelCellDisplayText = string.Empty;

        /// <summary>
        /// Entities from the latest outline selection. The list is cleared on every outline event
        /// and by CleanupPropertyView. Null or dead entries are filtered out only when the view is
        /// rebuilt.
        /// </summary>
        private readonly List<DataReference> _outlineSelectedItems;
        /// <summary>
        /// Coordinate label passed to whichever table model gets bound.
        /// </summary>
        private string _outlineSelectedCoordinateLabel;

        /// <summary>
        /// Null until the first outline event or SetModel call, then "ProjectSchematic" or "Data";
        /// it selects which selection source UpdatePropertyView reads.
        /// </summary>
        private string _activeViewName;

        private readonly PropertyView _view;
        /// <summary>
        /// Entities shown by the last UpdatePropertyView call, replaced wholesale each time. It is
        /// used to find stale rows and to react to deletions.
        /// </summary>
        private List<DataReference> _entitiesDisplayed;

        /// <summary>
        /// The three table models are created once and reused: updates rebind them instead of
        /// creating new ones, and Dispose releases them.
        /// </summary>
        private readonly Navigator _navigator;
        private readonly OptimizationCompoundPropertiesModel _compoundPropertiesModel;
        private readonly PropertiesModel _propertiesModel;

        #endregion

        #region Constructors

        internal PropertyViewSynchronizer(PropertyView view)
        {
            _view = view;

            _entitiesDisplayed = new List<DataReference>();

            _outlineSelectedItems = new List<DataReference>();

            _navigator = new Navigator();
            _compoundPropertiesModel = new OptimizationCompoundPropertiesModel();
            _propertiesModel = new PropertiesModel();

            // Set events
            UIManager.Instance.EventManager.Subscribe(this, new DXOutlineSelectionChangedEventFilter());
            UIManager.Instance.EventManager.Subscribe(this, new DXChartChangedEventFilter());
            UIManager.Instance.EventManager.Subscribe(this, new DXModelUpdatedEventFilter());
            UIManager.Instance.EventManager.Subscribe(this, new ActiveViewChangedEventFilter());
            UIManager.Instance.EventManager.Subscribe(this, new DXPreferencesAppliedEventFilter());
            UIManager.Instance.EventManager.SubscribeData(this, null, null, null);
        }

        #endregion

        #region Receive Callback method

        public void Receive(IEvent eventInformation)
        {
            if (_view == null)
                return;

            // Process OutlineSelectionChanged events
            DXOutlineSelectionChangedEvent outlineSelectionChangedEvent =
                eventInformation as DXOutlineSelectionChangedEvent;
            // Outline selections from a different workspace than this view's are not handled by
            // this branch.
            if (outlineSelectionChangedEvent != null &&
                ReferenceEquals(outlineSelectionChangedEvent.View.Workspace, _view.Workspace))
            {
                // Any outline event switches to outline mode, even one that leaves nothing
                // selected.
                _activeViewName = "Data";

                // Reset the currently selected entities
                _outlineSelectedItems.Clear();

                IDXTreeNodeTag selectedOutlineNode = outlineSelectionChangedEvent.SelectedNode;
                // Entities are copied only for a "Selected" source on a node that has a
                // property-view entity. Otherwise the list stays empty and the rebuild shows only
                // the schematic label.
                if (outlineSelectionChangedEvent.Source == "Selected" && selectedOutlineNode.HasPropertyViewEntity())
                {
                    foreach (DataReference entity in selectedOutlineNode.Property)
                        _outlineSelectedItems.Add(entity);
                }

                _outlineSelectedCoordinateLabel = outlineSelectionChangedEvent.CoordinateLabel;
                UpdatePropertyView();
                return;
            }

            // Process ChartChanged events
            DXChartChangedEvent chartChangedEvent = eventInformation as DXChartChangedEvent;
            if (chartChangedEvent != null)
            {
                // Only the first outline-selected entity is checked. A chart change refreshes the
                // view only when that entity is the changed chart and is still alive.
                if (_outlineSelectedItems.Count > 0)
                {
                    DataReference dref = _outlineSelectedItems[0];

                    // Retrieve the BaseChart refered by this chart
                    DataReference baseChart = chartChangedEvent.Chart;
                    if (baseChart != null && baseChart == dref && dref.IsAlive)
                    {
                        UpdatePropertyView();
                    }
                }

                return;
            }

            // Process ModelUpdated events
            DXModelUpdatedEvent modelUpdatedEvent = eventInformation as DXModelUpdatedEvent;
            if (modelUpdatedEvent != null)
            {
                // Refresh only when the updated model is the one set by SetModel.
                if (_model == modelUpdatedEvent.Model)
                {
                    UpdatePropertyView();
                }

                return;
            }

            // Process ActiveViewChanged events
            ActiveViewChangedEvent activeViewChangedEvent = eventInformation as ActiveViewChangedEvent;
            if (activeViewChangedEvent != null &&
                ReferenceEquals(activeViewChangedEvent.Workspace, _view.Workspace))
            {
                // Only these two view names change the selection source, and switching to the
                // already active one does nothing. A real switch first clears the old rows and the
                // outline selection, so outline entities are not carried into schematic mode.
                if (activeViewChangedEvent.NewView.Name == "ProjectSchematic" || activeViewChangedEvent.NewView.Name == "Data")
                {
                    if (_activeViewName != activeViewChangedEvent.NewView.Name)
                    {
                        _activeViewName = activeViewChangedEvent.NewView.Name;
                        CleanupPropertyView();
                        UpdatePropertyView();
                    }
                }

                return;
            }

            // Process DXPreferencesAppliedEventFilter events
            DXPreferencesAppliedEvent prefsAppliedEvent = eventInformation as DXPreferencesAppliedEvent;
            if (prefsAppliedEvent != null)
            {
                // When the navigator is bound, its data is refreshed in place instead of the view
                // being rebuilt.
                if (_view.TableModel == _navigator)
                {
                    _navigator.RefreshData();
                }
                else
                {
                    UpdatePropertyView();
                }

                // A change to the advanced-options preference also makes the bound view model
                // notify its observers.
                if (prefsAppliedEvent.ModifiedPreferences.Contains("DX_ShowAdvancedOptions") &&
                    _view.Model != null)
                {
                    _view.Model.NotifyObservers(ViewModelEvent.UPDATE);
                }

                return;
            }

            // Process EntitiesDeletedEvents
            StandardDataEvent standardDataEvent = eventInformation as StandardDataEvent;
            if (standardDataEvent != null && standardDataEvent.Name == "EntitiesDeleted")
            {
                IDataReferenceSet dataReferenceSet = standardDataEvent.GetDataEntities();
                // Rebuild only when a deleted entity is one currently shown, which drops its rows
                // from the shared table.
                if (dataReferenceSet.Any(entity => _entitiesDisplayed.Contains(entity)))
                    UpdatePropertyView();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Updates the property table based on the selection.
        /// Selection can come from Project Schematic, or Outline
        /// </summary>
        private void UpdatePropertyView()
        {
            // The instance is shared, so only rows for entities this synchronizer displayed are
            // removed.
            DataReferenceTableModel propertiesModel = DataReferenceTableModel.Instance;

            List<DataReference> elements = new List<DataReference>();

            // If the property view is linked to the schematic
            if (_activeViewName == "ProjectSchematic" &&
                (_model != null && _model.IsAlive))
            {
                elements.Add(_model);

                IMethodWrapper methodWrapper = CurrentContext.AsQueryContext.Project.TryBind<IMethodWrapper>(_model);
                if (methodWrapper != null)
                {
                    DataReference methodDataReference = methodWrapper.GetMethod();
                    if (methodDataReference != null)
                        elements.Add(methodDataReference);
                }
            }

                // If the property view is linked to the outline
            else if (_activeViewName == "Data")
            {
                // Outline mode shows the live, non-null selected entities in selection order.
                elements.AddRange(_outlineSelectedItems.Where(dref => dref != null && dref.IsAlive));
            }

            // A previously shown entity loses its rows when it is no longer in the new list, or
            // when it died while still having rows. Example: last shown [A, B], now [B], so A's
            // rows are removed and B's are kept.
            foreach (DataReference entityDref in _entitiesDisplayed)
            {
                if ((propertiesModel.HasProperties(entityDref) && !entityDref.IsAlive) ||
                    (!elements.Contains(entityDref)))
                {
                    propertiesModel.RemoveProperties(entityDref);
                }
            }

            // Only models owned here are unhooked, so a view model installed elsewhere stays
            // attached. All three bindings are then cleared so that no stale chart or entity
            // remains.
            if (_view.TableModel == _navigator || _view.TableModel == _compoundPropertiesModel || _view.TableModel == _propertiesModel)
                _view.UnhookViewModel(_view.TableModel);

            _navigator.Chart = null;
            _compoundPropertiesModel.Bind = null;
            _propertiesModel.Bind = null;

            if (elements.Count > 0)
            {
                // The first entity picks the table, and the order of checks matters. A
                // ResponsePoint goes to the navigator. An optimization entity, or an input
                // parameter under an OptimizationModel, goes to the compound table. A model data
                // object goes to the properties table. Otherwise a chart found among the entities
                // decides.
                DataReference element = elements[0];

                if (element.Type == "ResponsePoint")
                {
                    // Specific case for response points that contains two dimensional arrays of
                    // data where chart has multiple tables, and vertical and horizontal slices
                    _navigator.ResponsePoint = element;
                    _navigator.MetaModel = _model;
                    _navigator.SetCoordinateLabel(_outlineSelectedCoordinateLabel);

                    _view.Model = _navigator;
                }
                else if (element.Type == "OptimizationCriterion" ||
                         element.Type == "ParameterRelationship" ||
                         (element.Type == "InputParameter" && _model != null && _model.Type == "OptimizationModel"))
                {
                    // Show the Optimization Properties table, which contains both: the original model's properties
                    // and the properties of the selected entity
                    _compoundPropertiesModel.Model = _model;
                    _compoundPropertiesModel.Bind = element;
                    _compoundPropertiesModel.SetCoordinateLabel(_outlineSelectedCoordinateLabel);

                    _view.Model = _compoundPropertiesModel;
                }
                else if (CurrentContext.AsQueryContext.Project.TryBind<ModelDataObject>(element) != null)
                {
                    _propertiesModel.Bind = element;
                    // Each entity without rows gets them added, so a model and its method both
                    // appear, while Bind stays on the first entity.
                    foreach (DataReference entity in elements.Where(entity => !_propertiesModel.HasProperties(entity)))
                        _propertiesModel.AddProperties(entity);

                    _propertiesModel.SetCoordinateLabel(_outlineSelectedCoordinateLabel);
                    _view.Model = _propertiesModel;
                }
                else
                {
                    // All entities are searched, not just the first, and the first one that binds
                    // to a chart is taken.
                    DataReference chart =
                        elements.FirstOrDefault(
                            entity => CurrentContext.AsQueryContext.Project.TryBind<BaseChartDataObject>(entity) != null);

                    // In the cases when is a chart, set the Graph Navigator to display the values by Graph
                    if (chart != null && chart.Type != "StatisticsChart" && chart.Type != "DistributionChart")
                    {
                        _navigator.Chart = chart;
                        _navigator.MetaModel = _model;
                        _navigator.SetCoordinateLabel(_outlineSelectedCoordinateLabel);

                        _view.Model = _navigator;
                    }
                    else
                    {
                        _propertiesModel.Bind = element;
                        foreach (DataReference entity in elements.Where(entity => !_propertiesModel.HasProperties(entity)))
                            _propertiesModel.AddProperties(entity);

                        _propertiesModel.SetCoordinateLabel(_outlineSelectedCoordinateLabel);
                        _view.Model = _propertiesModel;
                    }
                }
            }
            else
            {
                // With nothing to show, the shared table gets the schematic cell label and
                // reloads, and no owned model is bound.
                propertiesModel.Label = Addin.BuildLabelForSchematicSelection(_modelCellCoordinates, _modelCellDisplayText);
                propertiesModel.Reload();
            }

            // Replaced with the current selection each time.
            _entitiesDisplayed = elements;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// A null model throws ArgumentNullException. Schematic mode becomes the default only when
        /// no mode is set yet. In outline mode the model is stored and used as the meta model, but
        /// it is not itself listed.
        /// </summary>
        public void SetModel(DataReference model, string cellCoordinates, string cellDisplayText)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            if (String.IsNullOrEmpty(_activeViewName))
            {
                _activeViewName = "ProjectSchematic";
            }

            _model = model;
            _modelCellCoordinates = cellCoordinates;
            _modelCellDisplayText = cellDisplayText;

            this.UpdatePropertyView();
        }

        /// <summary>
        /// Forgets the schematic model and its label text, then clears the displayed rows and the
        /// outline selection. _activeViewName is kept.
        /// </summary>
        public void Cleanup()
        {
            _model = null;
            _modelCellCoordinates = string.Empty;
            _modelCellDisplayText = string.Empty;

            CleanupPropertyView();
        }

        /// <summary>
        /// Unlike UpdatePropertyView, this removes only rows that exist, empties the displayed list
        /// in place, and binds no new model.
        /// </summary>
        private void CleanupPropertyView()
        {
            DataReferenceTableModel propertiesModel = DataReferenceTableModel.Instance;
            foreach (DataReference entityDref in _entitiesDisplayed)
            {
                if (propertiesModel.HasProperties(entityDref))
                    propertiesModel.RemoveProperties(entityDref);
            }

            _entitiesDisplayed.Clear();

            if (_view.TableModel == _navigator || _view.TableModel == _compoundPropertiesModel || _view.TableModel == _propertiesModel)
                _view.UnhookViewModel(_view.TableModel);

            _navigator.Chart = null;
            _compoundPropertiesModel.Bind = null;
            _propertiesModel.Bind = null;

            _outlineSelectedItems.Clear();
        }

        public void Update()
        {
            UpdatePropertyView();
        }

        public void SuspendUISync(bool saveCurrentSelection)
        {
            // The event manager pauses delivery to this observer with SuspendBehavior.Keep, and
            // ResumeUISync resumes it.
            UIManager.Instance.EventManager.Suspend(this, SuspendBehavior.Keep);
        }

        public void ResumeUISync()
        {
            UIManager.Instance.EventManager.Resume(this);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Unsubscribing comes first so that later events cannot trigger an update on the
            // disposed models.
            if (UIManager.Instance.EventManager != null)
                UIManager.Instance.EventManager.Unsubscribe(this);

            if (_navigator != null)
                _navigator.Dispose();

            if (_compoundPropertiesModel != null)
                _compoundPropertiesModel.Dispose();

            if (_propertiesModel != null)
                _propertiesModel.Dispose();
        }

        #endregion
    }
}
