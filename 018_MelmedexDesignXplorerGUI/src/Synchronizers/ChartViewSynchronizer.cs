/*
 * Keeps a chart view showing the chart that belongs to the current outline selection. Chart,
 * convergence, parameter-relationship and outline-selection events from the UI event manager, plus
 * monitoring-observer callbacks, decide which chart is hooked. The class is also the view's
 * graphics model: Scene returns the hooked database chart, and Controller lazily builds a
 * ChartController from the chart feature. HookGraphicsModel sets _chart and _chartFeature
 * together, and UnhookGraphicsModel clears them, except while a progress monitor chart is enabled.
 * In that mode, selection and chart events are intercepted until UpdateMonitor reports no active
 * updates. Dispose must be called to remove the event subscriptions and the observer handlers.
 */
using System;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;

using Melmedex.DesignXplorer.Interop;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.Queries;

using Melmedex.UI;
using Melmedex.UI.Views;

using Melmedex.Utilities;
using Melmedex.Graphics.Model;
using Melmedex.ParameterManager.Models;

namespace Melmedex.DesignXplorer.GUI.Synchronizers
{
	/// <summary>
	/// Synchronizes the chart view with the workspace.
	/// </summary>
	public sealed class ChartViewSynchronizer : IEventObserver, IGraphicsModel, IViewSynchronizer, IDisposable
	{
		// -------------------------------------------------
		// STATE
		// -------------------------------------------------

        /// <summary>
        /// The view being synchronized
        /// </summary>
        private readonly ChartView _view;

        /// <summary>
        /// The database chart object being displayed in the chart view.
        /// </summary>
		private DataReference _chart;

		/// <summary>
		/// The FEChart object being displayed in the chart view.
		/// </summary>
		private DataReference _chartFeature;

		/// <summary>
		/// The currently loaded data model.
		/// </summary>
		private DataReference _model;

		/// <summary>
		/// The InputParameter object for the Distribution chart
		/// being displayed in the chart view.
		/// </summary>
		private DataReference _selectedParameter;

		/// <summary>
		/// The current chart controller.
		/// </summary>
		private IGraphicsController _controller = null;

		/// <summary>
		/// Repaint locker on the view.
		/// </summary>
		private IDisposable _repaintLocker;

		/// <summary>
		/// Indicates whether a progress monitor chart is being displayed.
		/// </summary>
	    private bool _progressMonitorChartEnabled;

        /// <summary>
        /// The current selected entity.
        /// </summary>
        private DataReference _selectedEntity;

        /// <summary>
        /// The database saved chart object being displayed in the chart view.
        /// </summary>
        private DataReference _savedChart;

        /// <summary>
        /// The FEsaved Chart object being displayed in the chart view.
        /// </summary>
        private DataReference _savedChartFeature;

        /// <summary>
        /// The monitoring observer.
        /// </summary>
        private MonitoringObserver _monitoringObserver;

        /// <summary>
        /// Event raised when the graphic model is dirty.
        /// </summary>
        public event GraphicModelSetDirtyDelegate Dirty;

		// -------------------------------------------------
		// INITIALIZATION
		// -------------------------------------------------

		/// <summary>
		/// Initializes a new ChartViewSynchronizer given its chart view and
		/// its monitoring observer.
		/// </summary>
		/// <param name="view">The chart view.</param>
		/// <param name="monitoringObserver">The monitoring observer.</param>
        internal ChartViewSynchronizer(ChartView view, MonitoringObserver monitoringObserver)
        {
            // Each of the four subscriptions registers this instance on the shared UI event
            // manager; Dispose removes them all with a single Unsubscribe call.
            _view = view;

            // Subscribe to the Outline Selection Changed Event
            UIManager.Instance.EventManager.Subscribe(this, new DXOutlineSelectionChangedEventFilter());

            // Subscribe to the chart updated event
            UIManager.Instance.EventManager.Subscribe(this, new DXChartChangedEventFilter());

            // Subscribe to the convergence chart updated event
            UIManager.Instance.EventManager.Subscribe(this, new DXConvergenceChartChangedEventFilter());

            // Subscribe to the parameter relationship chart updated event
            UIManager.Instance.EventManager.Subscribe(this, new DXParameterRelationshipChartChangedEventFilter());
            
            // Subscribe to the monitoring observer
            if (monitoringObserver != null)
            {
                // The observer is kept so that Dispose can detach exactly these handlers. OnStop
                // reuses OnDataPushed, so the end of monitoring triggers one last repaint of the
                // hooked chart.
                _monitoringObserver = monitoringObserver;
                monitoringObserver.OnStart += OnMonitoringStart;
                monitoringObserver.OnDataPushed += OnDataPushed;
                monitoringObserver.OnStop += OnDataPushed;
            }
        }

        /// <summary>
		/// The chart feature being displayed, or null when it is no longer alive.
		/// </summary>
        internal DataReference ChartFeature
        {
            // A feature deleted from the project is reported as null, but the _chartFeature field
            // itself keeps the dead reference.
            get
            {
                return _chartFeature != null && _chartFeature.IsAlive ? _chartFeature : null;
            }
        }

	    // -------------------------------------------------
		// EVENTS
		// -------------------------------------------------

		/// <summary>
		/// Event handler for data model events.
		/// </summary>
		/// <param name="eventInformation">Event information.</param>
		public void Receive(IEvent eventInformation)
		{
            // Without a view there is nothing to lock, hook or compare workspaces against, so
            // every event is ignored.
            if (_view == null)
            {
                return;
            }

            DXChartChangedEvent dxChartChangedEvent = eventInformation as DXChartChangedEvent;
            if (dxChartChangedEvent != null)
            {
                // Start and end notifications that carry a chart are handled here and nothing else
                // runs; if their chart is null, they fall through to the general handling below.
                if (dxChartChangedEvent.Source == "StartProgressMonitorChart" ||
                    dxChartChangedEvent.Source == "EndProgressMonitorChart")
                {
                    if (dxChartChangedEvent.Chart != null)
                    {
                        if (dxChartChangedEvent.Source == "StartProgressMonitorChart")
                        {
                            HookProgressMonitorChart(dxChartChangedEvent.Chart);
                        }
                        else if (_progressMonitorChartEnabled)
                        {
                            UnhookProgressMonitorChart();
                        }
                        return;
                    }
                }
                // While a progress monitor chart is shown, this branch consumes every other
                // chart-changed event. A forced ChartUpdated refreshes the monitor chart, and the
                // mode ends once no update is active, which restores the previous selection.
                if (_progressMonitorChartEnabled)
                {
                    if (dxChartChangedEvent.Source == "ChartUpdated" && dxChartChangedEvent.Chart != null && dxChartChangedEvent.Force)
                    {
                        RefreshProgressMonitorChart(dxChartChangedEvent.Chart, dxChartChangedEvent.IsRsm);
                    }

                    if (!Singleton<UpdateMonitor>.Instance.HasActiveUpdates())
                    {
                        UnhookProgressMonitorChart();
                    }
                    return;
                }
                // Only events about the displayed feature matter. When no feature is hooked, an
                // event whose Chart is null also matches here.
                if (dxChartChangedEvent.Chart == _chartFeature)
                {
                    switch (dxChartChangedEvent.Source)
                    {
                        case "Cleared":
                            UnhookGraphicsModel();
                            break;
                        case "AboutToUpdateChart":
                            LockRepaint();
                            break;
                        default:
                            // Because Chart equals _chartFeature here, this condition fails only
                            // for a non-ChartUpdated source while no feature is hooked and the
                            // event chart is null.
                            if (dxChartChangedEvent.Source == "ChartUpdated" || dxChartChangedEvent.Chart != null)
                            {
                                // HookGraphicsModel fires Dirty only when the database chart
                                // changes, so a forced update raises it here to repaint even an
                                // unchanged chart.
                                if (dxChartChangedEvent.Force)
                                {
                                    Touch();
                                }

                                // Releases any lock taken at AboutToUpdateChart before the chart
                                // is hooked again, so the view can paint the updated chart.
                                UnlockRepaint();
                                HookGraphicsModel(dxChartChangedEvent.Chart);
                            }
                            break;
                    }
                }
            }
            else
            {
                DXConvergenceChartChangedEvent dxConvergenceChartChangedEvent = eventInformation as DXConvergenceChartChangedEvent;
                if (dxConvergenceChartChangedEvent != null)
                {
                    // Convergence events apply when their model is the selected entity, or
                    // whenever any convergence criteria chart is selected.
                    if (dxConvergenceChartChangedEvent.Model == _selectedEntity ||
                        (_selectedEntity != null && _selectedEntity.Type == "ConvergenceCriteriaChart"))
                    {
                        if (dxConvergenceChartChangedEvent.Source == "DeleteChart")
                        {
                            // Unhook releases any repaint lock, so locking afterwards leaves the
                            // view locked until a later update event calls UnlockRepaint.
                            UnhookGraphicsModel();
                            LockRepaint();
                        }
                        else
                        {
                            UnlockRepaint();
                            HookGraphicsModel(dxConvergenceChartChangedEvent.Chart);
                        }
                    }
                }
                else
                {
                    DXParameterRelationshipChartChangedEvent dxParameterRelationshipChartChangedEvent = eventInformation as DXParameterRelationshipChartChangedEvent;
                    if (dxParameterRelationshipChartChangedEvent != null)
                    {
                        // Parameter relationship events are acted on only while a parameter
                        // relationship entity is selected. A delete empties the view and then
                        // keeps it locked, in the same order as for convergence charts.
                        if (_selectedEntity != null && _selectedEntity.Type == "ParameterRelationship")
                        {
                            if (dxParameterRelationshipChartChangedEvent.Source == "DeleteChart")
                            {
                                UnhookGraphicsModel();
                                LockRepaint();
                            }
                            else
                            {
                                UnlockRepaint();
                                HookGraphicsModel(dxParameterRelationshipChartChangedEvent.Chart);
                            }
                        }
                    }
                }
            }

            // Outline selection is tested on its own, after the chain above. It is handled only
            // when the event comes from the same workspace as this view.
            DXOutlineSelectionChangedEvent dxOutlineSelectionChangedEvent = eventInformation as DXOutlineSelectionChangedEvent;
            if (dxOutlineSelectionChangedEvent != null && ReferenceEquals(dxOutlineSelectionChangedEvent.View.Workspace, _view.Workspace))
            {
                // In progress monitor mode, the selection is only recorded, and just convergence
                // curves and candidates charts are shown at once. While updates are still active,
                // the method returns and the monitor chart stays. Otherwise the mode ends and the
                // selection is handled normally below.
                if (_progressMonitorChartEnabled)
                {
                    switch (dxOutlineSelectionChangedEvent.Source)
                    {
                        case "Selected":
                            _selectedEntity = dxOutlineSelectionChangedEvent.SelectedNode.HasChartViewEntity() ? dxOutlineSelectionChangedEvent.SelectedNode.Chart.Entity : null;
                            break;

                        case "Cleared":
                            _selectedEntity = null;
                            break;
                    }

                    if (_selectedEntity != null)
                    {
                        if (_selectedEntity.Type == "ConvergenceCurvesChart" || _selectedEntity.Type == "CandidatesChart")
                        {
                            ProcessSelectedEntity(_selectedEntity);
                        }
                    }

                    if (!Singleton<UpdateMonitor>.Instance.HasActiveUpdates())
                    {
                        _progressMonitorChartEnabled = false;
                    }
                    else
                    {
                        return;
                    }
                }

                switch (dxOutlineSelectionChangedEvent.Source)
                {
                    case "Selected":
                        // A node with no chart entity empties the view; the previously recorded
                        // _selectedEntity is left as it was.
                        if (!dxOutlineSelectionChangedEvent.SelectedNode.HasChartViewEntity())
                        {
                            UnhookGraphicsModel();
                            return;
                        }
                        else
                        {
                            _selectedEntity = dxOutlineSelectionChangedEvent.SelectedNode.Chart.Entity;

                            // This call also unhooks the graphics model, so the view stays empty
                            // unless the selection comes from the active model and
                            // ProcessSelectedEntity hooks its chart.
                            UnhookParameterGraphicsModel();

                            // Only take action if selection is coming from the active model.
                            if (dxOutlineSelectionChangedEvent.Model == _model)
                            {
                                ProcessSelectedEntity(_selectedEntity);
                            }
                        }
                        break;

                    case "Cleared":
                        _selectedEntity = null;
                        UnhookGraphicsModel();
                        UnhookParameterGraphicsModel();
                        break;
                }

                // As a last step, the view is emptied when processing left no database chart
                // hooked.
                if (_chart == null)
                {
                    UnhookGraphicsModel();
                }
            }
        }

	    /// <summary>
	    /// The lock stays held until UnlockRepaint, which UnhookGraphicsModel, the update handlers
	    /// and Dispose all call.
	    /// </summary>
	    private void LockRepaint()
        {
            // Only one locker is held. Calling this again while a locker is held keeps the
            // existing locker.
            if (_repaintLocker == null)
            {
                _repaintLocker = _view.GetRepaintLocker();
            }
        }

        /// <summary>
        /// Disposing the locker lets the view repaint again. Calling this with no locker held does
        /// nothing.
        /// </summary>
        private void UnlockRepaint()
        {
            if (_repaintLocker != null)
            {
                _repaintLocker.Dispose();
                _repaintLocker = null;
            }
        }

        /// <summary>
        /// Handles the monitoring start event.
        /// </summary>
        /// <param name="model">The related model.</param>
        private void OnMonitoringStart(DataReference model)
        {
            // This acts only when no chart is shown, an optimization model is loaded and a live
            // entity is selected. It then shows the history chart of the optimization criterion
            // tied to that selection.
            if (_chart == null && _model != null && _model.Type == "OptimizationModel" && _selectedEntity != null && _selectedEntity.IsAlive)
            {
                IQueryContext context = CurrentContext.AsQueryContext;
                DXParameterDataObject parameterObj = context.Project.TryBind<DXParameterDataObject>(_selectedEntity);

                OptimizationCriterionDataObject criterion = null;
                // A selected parameter is mapped to its criterion by a query; otherwise the
                // selection itself is bound as a criterion.
                if (parameterObj != null)
                {
                    DataReference criterionReference;

                    try
                    {
                        criterionReference = GetOptimizationCriterionQuery.InvokeAndWait(context, _selectedEntity);
                    }
                    catch (ArgumentException)
                    {
                        // An ArgumentException from the query is treated as the parameter having
                        // no criterion, so nothing is hooked.
                        criterionReference = null;
                    }

                    if (criterionReference != null)
                    {
                        criterion = context.Project.TryBind<OptimizationCriterionDataObject>(criterionReference);
                    }
                }
                else
                {
                    criterion = context.Project.TryBind<OptimizationCriterionDataObject>(_selectedEntity);
                }

                if (criterion != null && criterion.HistoryChart != null)
                {
                    HookGraphicsModel(criterion.HistoryChart);
                }
            }
        }

        /// <summary>
        /// Handles the event when data has been pushed by update monitor.
        /// </summary>
        private void OnDataPushed()
        {
            // Data pushed by the monitor becomes a repaint, but only while a chart feature is
            // hooked.
            if (_chartFeature != null)
            {
                Touch();
            }
        }

        // -------------------------------------------------
		// FUNDAMENTAL BEHAVIORS
		// -------------------------------------------------

		/// <summary>
		/// Breaks the connection with the current graphic model.
		/// </summary>
		private void UnhookGraphicsModel()
		{
			// ensure the pointers do not reference the Chart object
			// which is going to be deleted or has already been deleted from the project
            if (!_progressMonitorChartEnabled)
            {
                // While a progress monitor chart is enabled, the chart references are kept, and
                // only the view and the controller are detached.
                _chart = null;
                _chartFeature = null;
            }

			// detach the graphics model from the view
			_view.Model = null;
            // Dropping the cached controller makes Controller build a new one for whichever
            // feature is hooked next.
            _controller = null;

            UnlockRepaint();
        }

        /// <summary>
        /// Returns true when the chart is hooked. A null chart unhooks and returns false. An
        /// uninitialized chart returns false and leaves the current chart, feature and view
        /// untouched.
        /// </summary>
        private bool HookGraphicsModel(DataReference chart)
		{
            if (chart == null)
            {
			   UnhookGraphicsModel();
            }
            else
            {
                IQueryContext context = CurrentContext.AsQueryContext;
                BaseChartDataObject chartObj = context.Project.Bind<BaseChartDataObject>(chart);

                if (chartObj != null)
                {
                    // only if chart has images available
                    if (!chartObj.IsInitialized)
			        {
				        return false;
			        }

                    DataReference previousChart = _chart;
                    _chart = chartObj.Chart;
                    _chartFeature = chart;

                    // If the view already uses this model, Dirty fires only when the database
                    // chart changed. Otherwise assigning the model to the view attaches it.
                    if (_view.Model == this)
                    {
                        if (_chart != previousChart)
                        {
                            Touch();
                        }
                    }
                    else
                    {
                        _view.Model = this;
                    }

                    // The controller belongs to the previous feature, so it is discarded and
                    // rebuilt on demand.
                    _controller = null;

                    return true;
                }
            }
			return false;
		}

        /// <summary>
        /// The finally block clears the parameter reference and empties the view even if binding
        /// the parameter throws.
        /// </summary>
        private void UnhookParameterGraphicsModel()
        {
            try
            {
                // Unhook any parameter distribution charts
                if (_selectedParameter != null)
                {
                    IQueryContext context = CurrentContext.AsQueryContext;
                    InputParameterDataObject parameter = context.Project.TryBind<InputParameterDataObject>(_selectedParameter);

                    if (parameter != null)
                    {
                        parameter.PropertiesModified -= input_PropertiesModified;
                    }
                }
            }
            finally
            {
                _selectedParameter = null;
                UnhookGraphicsModel();
            }
        }

        /// <summary>
        /// The PropertiesModified handler is added only when the parameter differs from the
        /// recorded one, so re-hooking the same parameter adds no duplicate handler.
        /// </summary>
        private void HookParameterGraphicsModel(DataReference selectedEntity)
        {
            IQueryContext context = CurrentContext.AsQueryContext;
            InputParameterDataObject parameter = context.Project.TryBind<InputParameterDataObject>(selectedEntity);

            if (parameter != null)
            {
                // Hook up to the parameter properties changed event in case the distribution chart changed.
                if (_selectedParameter != selectedEntity)
                {
                    _selectedParameter = selectedEntity;
                    parameter.PropertiesModified += input_PropertiesModified;
                }

                // Show the distribution chart 
                if (parameter.Enabled &&
                    parameter.DistributionChart != null &&
                    parameter.Type == enumSimulationType.Input)
                {
                    HookGraphicsModel(parameter.DistributionChart);
                }
                else
                {
                    UnhookGraphicsModel();
                }
            }
        }

        /// <summary>
        /// The monitor chart's container is read under a read lock, and charts from another model
        /// are ignored. The current feature, or else the monitor chart, is stored as
        /// _selectedEntity so that UnhookProgressMonitorChart can restore it.
        /// </summary>
        private void HookProgressMonitorChart(DataReference progressMonitorChart)
        {
            if (_model == null)
            {
                return;
            }

            EvaluationContainer container;
            using (CurrentContext.AsQueryContext.ContainerReadLock(progressMonitorChart.Container))
            {
                container = CurrentContext.AsQueryContext.Project.GetContainerObject(progressMonitorChart.Container, "DesignXplorer_MagicKey") as EvaluationContainer;
            }

            if (container.Model != _model)
            {
                return;
            }

            _selectedEntity = _chartFeature != null ? _chartFeature : progressMonitorChart;

            HookGraphicsModel(progressMonitorChart);
            Touch();

            // The flag is set after hooking, so the hook runs with the normal rules and later
            // unhooks keep the monitor chart references.
            _progressMonitorChartEnabled = true;
        }

        /// <summary>
        /// Ends monitor mode, repaints, then rehooks the entity recorded when monitoring started.
        /// If that entity is dead, the view is emptied.
        /// </summary>
        private void UnhookProgressMonitorChart()
        {
            _progressMonitorChartEnabled = false;
            Touch();
            ProcessSelectedEntity(_selectedEntity);
        }

        /// <summary>
        /// The hook flag comes from the event's IsRsm value; only then is the chart rehooked, and
        /// in every case the view is repainted.
        /// </summary>
        private void RefreshProgressMonitorChart(DataReference progressMonitorChart, bool hook)
        {
            if (_model == null)
            {
                return;
            }

            if (hook)
            {
                HookGraphicsModel(progressMonitorChart);
            }

            Touch();
        }

        /// <summary>
        /// An enabled input parameter re-evaluates which distribution chart to show; a disabled one
        /// empties the view.
        /// </summary>
        private void input_PropertiesModified(DataObject obj, string[] propNames, string[] memberPaths, Dictionary<string, SpecUsage> propChangeUsages, Dictionary<string, SpecUsage> memberPathChangeUsages, bool isUnderlyingDataModified)
        {
            InputParameterDataObject input = (obj as InputParameterDataObject);
            if (input != null)
            {
                if (input.Enabled)
                {
                    HookParameterGraphicsModel(obj.GetDataReference());
                }
                else
                {
                    UnhookGraphicsModel();
                }
            }
        }

        /// <summary>
        /// A live entity that binds as a chart is hooked, and the hook's result is returned. A dead
        /// entity equal to the recorded selection is forgotten. Every other case empties the view
        /// and returns false. For example, a deleted chart that is still selected ends with
        /// _selectedEntity null and no chart shown.
        /// </summary>
        private bool ProcessSelectedEntity(DataReference selectedEntity)
        {
            IQueryContext context = CurrentContext.AsQueryContext;
            if (selectedEntity != null && (selectedEntity.IsAlive && context.Project.TryBind<BaseChartDataObject>(selectedEntity) != null))
            {
                return HookGraphicsModel(selectedEntity);
            }
            else if (selectedEntity != null && selectedEntity == _selectedEntity && !selectedEntity.IsAlive)
            {
                _selectedEntity = null;
            }

            UnhookGraphicsModel();
            return false;
        }

        // -------------------------------------------------
		// IGraphicsModel
		// -------------------------------------------------


		/// <summary>
		/// Obtains the scene for the current chart.
		/// </summary>
		/// <param name="context">Asserted context which provides an IsolatedQueryContext for locking container used for graphics purpose.</param>
		/// <param name="p_xLocation">Position along x axis.</param>
		/// <param name="p_yLocation">Position along y axis.</param>
		public DataReference Scene(IProtectedContext context, uint p_xLocation, uint p_yLocation)
		{
			// The location is ignored because the viewport grid is always one by one. The database
			// chart is returned, not the feature.
			return _chart;
		}

		/// <summary>
		/// Obtains the title of the current chart graphics model.
		/// </summary>
		public string Title
		{
			get
			{
				// With no chart the title is the localized "No data"; otherwise DisplayText is
				// read under the chart container's read lock.
				if (_chart == null)
				{
					return Message.Format("No data");
				}

                if (_view == null)
                {
                    return string.Empty;
                }

				string text;
	            using (CurrentContext.AsQueryContext.ContainerReadLock(_chart.Container))
	            {
	                text = (string)CurrentContext.AsQueryContext.Project.GetProperty(_chart, "DisplayText");
	            }
				return text;
			}
		}

		/// <summary>
		/// Fires the Dirty event.
		/// </summary>
		public void Touch()
		{
            // With no subscribers, touching has no effect.
            if (Dirty != null)
            {
                Dirty();
            }
		}

		/// <summary>
		/// The viewport grid size, always one by one.
		/// </summary>
		/// <returns>The grid size.</returns>
		public Pair<uint, uint> ViewportGridSize()
		{
			return Pair.Make<uint, uint>(1, 1);
		}

		#region IGraphicsModel Members

		/// <summary>
		/// Obtains the controller for the current chart.
		/// </summary>
		public IGraphicsController Controller(IProtectedContext context, uint p_xLocation, uint p_yLocation)
		{
			// The controller is cached until a hook or unhook resets it. It is built only when the
			// feature binds as IChartDataModelAccess; otherwise null is returned.
			if (_controller != null)
			{
				return _controller;
			}
            if (_chartFeature != null)
			{
                IChartDataModelAccess chart = CurrentContext.AsQueryContext.Project.TryBind<IChartDataModelAccess>(_chartFeature);
			    if (chart != null)
			    {
                    _controller = new ChartController(context, chart);
                    return _controller;
                }
			}
			return null;
		}

		#endregion

		/// <summary>
		/// Called when the controller has been detached from the controller stack.
		/// </summary>
		public void OnDetached()
		{
			// The cached controller is told to drop its context and is then discarded, so the next
			// Controller call builds a fresh one.
			if (_controller != null)
			{
				_controller.OnDetached();
				_controller = null;
			}
		}

		#region IViewSynchronizer Members

		/// <summary>
		/// Only the model is stored; selection events are later compared against it to decide
		/// whether to act.
		/// </summary>
		public void SetModel(DataReference model, string cellCoordinates, string cellDisplayText)
		{
			_model = model;
		}

		/// <summary>
		/// Forgets the model and selection, then empties the view through the parameter unhook
		/// path.
		/// </summary>
		public void Cleanup()
		{
			_model = null;
			_selectedEntity = null;
			CleanupChartView();
		}

		private void CleanupChartView()
		{
            UnhookParameterGraphicsModel();
		}

		/// <summary>
		/// Repaints only when a database chart is hooked.
		/// </summary>
		public void Update()
		{
			if (_chart != null)
			{
				Touch();
			}
		}

        /// <summary>
        /// The references are copied before CleanupChartView, because unhooking clears them outside
        /// progress monitor mode.
        /// </summary>
        public void SuspendUISync(bool saveCurrentSelection)
        {
            if (saveCurrentSelection)
            {
                _savedChart = _chart;
                _savedChartFeature = _chartFeature;
            }
            else
            {
                _savedChart = null;
                _savedChartFeature = null;
            }

            CleanupChartView();
        }

        /// <summary>
        /// Hooking the saved feature sets both references from the bound chart object. If the
        /// feature is still alive, the saved pair is then restored. A null saved feature simply
        /// empties the view.
        /// </summary>
        public void ResumeUISync()
        {
            ProcessSelectedEntity(_savedChartFeature);

            if (_savedChartFeature != null && _savedChartFeature.IsAlive)
            {
                _chartFeature = _savedChartFeature;
                _chart = _savedChart;
            }

            _savedChart = null;
            _savedChartFeature = null;
        }
	    #endregion

        #region IDisposable

        /// <summary>
        /// Removes every event subscription and observer handler and releases any repaint lock. The
        /// view's model is left as it is.
        /// </summary>
        public void Dispose()
        {
            if (UIManager.Instance.EventManager != null)
            {
                UIManager.Instance.EventManager.Unsubscribe(this);
            }

            if (_monitoringObserver != null)
            {
                _monitoringObserver.OnStart -= OnMonitoringStart;
                _monitoringObserver.OnDataPushed -= OnDataPushed;
                _monitoringObserver.OnStop -= OnDataPushed;
                _monitoringObserver = null;
            }

            UnlockRepaint();
        }
        #endregion
	}
}
