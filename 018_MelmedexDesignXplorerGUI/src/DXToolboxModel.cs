/*
 * Fills the toolbox's Charts group with one entry per chart type that the model selected in the
 * ProjectSchematic view can display, and creates the chart when an entry is double-clicked.
 * IsActive stores the toolbox view, and nothing is built until it has been called with a live
 * view. Event-manager messages and UI selection changes then call InitializeEntries, which
 * rebuilds the entry list and raises RequestedRefresh. While a project recover, replace, revert or
 * unarchive is in progress, no model is reported and the list empties. Dispose detaches both event
 * sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.GUI
{
	/// <summary>
	/// Event handlers compare each event's workspace with the stored view's workspace, so only
	/// changes in this view's workspace rebuild the list.
	/// </summary>
	[ToolboxModel(SharedInstanceBetweenWorkspaces = false)]
    public class DXToolboxModel : IToolboxModel, IEventObserver, IDisposable
    {
        /// <summary>
        /// All entries use this group name, and IsActive uses it to expand the group.
        /// </summary>
        private static readonly string _chartsGroupName = Message.Format("Charts");
        private ToolboxView _toolboxView;
        private List<IToolboxEntry> _entries;
        /// <summary>
        /// Set after the first IsActive with a view, so the Charts group is expanded only once.
        /// </summary>
        private bool _expansionStateInitialized;
        /// <summary>
        /// True between a project "AboutTo" event and its matching completion event; SelectedModel
        /// returns null meanwhile.
        /// </summary>
        private bool _isSuspended;
        /// <summary>
        /// The model the entries were last built for. It is cleared during active updates so the
        /// next call always rebuilds, even when asked to skip unchanged models.
        /// </summary>
        private Core.DataModel.DataReference _currentModel;
        /// <summary>
        /// Set on each rebuild with a live model, and read by OnEntryDoubleClicked to choose which
        /// create command runs.
        /// </summary>
        private DataReference _selectedResponsePoint;
        private UISelectionEventObserver<DataContainerReference> _uiSelectionObserver;

		/// <summary>
		/// Constructor
		/// </summary>
		public DXToolboxModel()
		{
			// Receive handles messages on these topics; Dispose unsubscribes.
			UIManager.Instance.EventManager.SubscribeTopics(this, new string[]
			{
				"Project",
				"DesignXplorer",
				"VIEW"
			});
            // Dispose stops this observer and detaches the handler.
            _uiSelectionObserver = new UISelectionEventObserver<DataContainerReference>(true);
            _uiSelectionObserver.OnReceive += uiSelectionObserver_OnReceive;
		}

        /// <summary>
        /// OnReceive for selection changed observer
        /// </summary>
        private void uiSelectionObserver_OnReceive(object sender, UISelectionEvent eventInfo)
        {
            if (_toolboxView != null)
            {
                // Activations only count from the ProjectSchematic view; other selection changes
                // in any view of the same workspace rebuild.
                if (eventInfo.GetChange<DataContainerReference>() == UISelectionChange.Activated && eventInfo.View.Name != "ProjectSchematic")
                {
                    return;
                }

                if (eventInfo.View.Workspace == _toolboxView.Workspace)
                {
                    // Passes false because an outline selection change can alter the response
                    // point even when the model is the same.
                    this.InitializeEntries(false);
                }
            }
        }

		/// <summary>
		/// Creates the chart entries in the toolbox, if required
		/// </summary>
		/// <param name="ignoreIfModelNotChanged">When true, the work is skipped if the entries are up-to-date with the selected model.</param>
		private void InitializeEntries(bool ignoreIfModelNotChanged)
		{
			// Ignore requests that come before the toolbox was opened at least once
			if (_toolboxView == null || _toolboxView.IsDisposed || _toolboxView.Workspace == null)
			{
				// This returns before RequestedRefresh, so the toolbox is not notified.
				return;
			}

			// Prepare the entries collection
			if (_entries == null)
			{
				_entries = new List<IToolboxEntry>();
			}

			// Ignore chart entries during updates
			if (UpdateMonitor.Instance.HasActiveUpdates())
			{
				// Leaves the list empty so Entries returns null; no refresh is raised here.
				_currentModel = null;
				_entries.Clear();
				return;
			}

			// Skip if the selection didn't change 
			var selectedModel = this.SelectedModel;
			// Only ActiveViewChangedEvent passes true; every other caller rebuilds
			// unconditionally.
			if (selectedModel == _currentModel && ignoreIfModelNotChanged)
			{
				return;
			}
			_currentModel = selectedModel;

			// The list is cleared even when no model is selected, and the refresh below still
			// fires.
			_entries.Clear();
            if (_currentModel != null)
			{
				var queryContext = CurrentContext.AsQueryContext;
				var model = queryContext.Project.TryBind<ModelDataObject>(_currentModel);
				if (model != null)
				{
					// Collect the selected response point, if any
					_selectedResponsePoint = null;
					// The response point is the outline item itself when its type is
					// "ResponsePoint", or else the response point of a selected chart that depends
					// on one.
					var dataReference = SelectedOutlineItem;
                    if (dataReference != null && dataReference.IsAlive)
					{
						if (dataReference.Type == "ResponsePoint")
						{
							_selectedResponsePoint = dataReference;
						}
						else
						{
							var chartDataObject = queryContext.Project.TryBind<BaseChartDataObject>(dataReference);
							if (chartDataObject != null && chartDataObject.IsResponsePointDependent)
							{
								_selectedResponsePoint = chartDataObject.ResponsePoint;
							}
						}
					}

					// Collect all chart types supported by the model
					foreach (var current in model.SupportedChartTypes)
					{
						// Every supported chart type must carry this attribute and
						// DataEntityAttribute. A missing one throws mid-loop, leaving the list
						// partly filled with no refresh raised.
						var attributes = current.GetCustomAttributes(typeof(DXChartAttribute), false);
						if (attributes.Length == 0)
						{
							throw new InvalidOperationException(SystemMessage.Format("DXChartAttribute Expected"));
						}
						var dxchartAttribute = (DXChartAttribute)attributes[0];
						var isResponsePointDependent = dxchartAttribute.IsResponsePointDependent;
						// These two checks make the list exclusive. With a response point
						// selected, only dependent charts are listed; without one, only
						// independent charts are listed. For example, a model supporting three
						// types, one of them dependent, offers two entries without a response
						// point and one with it, before the query below filters further.
						if (isResponsePointDependent && _selectedResponsePoint == null)
						{
							continue;
						}
						if (!isResponsePointDependent && _selectedResponsePoint != null)
						{
							continue;
						}
                        enumChartType chartType = dxchartAttribute.ChartType;
                        // The query can still reject a chart type that passed the response-point
                        // filter.
                        if ( !CanDisplayModelChartQuery.InvokeAndWait(queryContext, _currentModel, chartType))
						{
							continue;
						}
						var iconName = dxchartAttribute.IconName;
						var entityAttributes = current.GetCustomAttributes(typeof(DataEntityAttribute), false);
						if (entityAttributes.Length == 0)
						{
							throw new InvalidOperationException(SystemMessage.Format("DataEntityAttribute Expected"));
						}
						var dataEntityAttribute = (DataEntityAttribute)entityAttributes[0];
						var displayName = Message.FormatWithContext("Melviren.DesignXplorer.Commands", dataEntityAttribute.Label);
						// The entry's tag is the chart Type, which OnEntryDoubleClicked casts
						// back.
						_entries.Add(new ToolboxEntry(displayName, _chartsGroupName, ImageHelper.Instance[iconName], current));
					}
				}
			}

            // Notify of refresh
            if (RequestedRefresh != null)
            {
                RequestedRefresh(this, new System.EventArgs());
            }
		}

		/// <summary>
		/// Gets the selected model
		/// </summary>
		private DataReference SelectedModel
		{
			get
			{
				// A null result makes InitializeEntries clear the list as if nothing were
				// selected.
				if (_isSuspended)
				{
					return null;
				}

                View projectSchematic = _toolboxView.Workspace.GetView("ProjectSchematic");
				if (projectSchematic == null)
				{
                    return null;
				}
                
				var selectedComponent = projectSchematic.GetSingleUISelection<DataContainerReference>();
                if (selectedComponent != null && selectedComponent.IsAlive)
				{
					// The selected schematic component is a container; the chart model is its
					// meta-model.
					return (DataReference)Commands.Addin.GetMetaModelFromContainer(CurrentContext.AsQueryContext, selectedComponent);
				}
			    return null;
			}
		}

		/// <summary>
		/// Gets the selected outline item.
		/// </summary>
		private DataReference SelectedOutlineItem
		{
			get
			{
				if (_toolboxView == null)
				{
					return null;
				}

				var dataView = _toolboxView.Workspace.GetView("Data", true);
				if (dataView == null)
				{
                	return null;
				}
				IDXTreeNodeTag tag = dataView.GetSingleUISelection<IDXTreeNodeTag>();
				if (tag == null)
				{
					return null;
				}
				return tag.GetOutlineEntity();
			}
		}

		/// <summary>
		/// Gets all toolbox entries
		/// </summary>
		public IToolboxEntry[] Entries
		{
			get
			{
				// Callers get null, not an empty array, when there are no entries.
				if (_entries == null || _entries.Count == 0)
				{
					return null;
				}
				return _entries.ToArray(); // Return a copy to prevent modification
			}
		}

		/// <summary>
		/// Evaluates whether the toolbox entries are relevant for the workspace.
		/// </summary>
		public bool IsActive(ToolboxView toolboxView)
		{
			// Storing the view here is what lets InitializeEntries and the event handlers work at
			// all. A null view reports active without touching any workspace.
			_toolboxView = toolboxView;
			if (_toolboxView == null)
			{
				return true;
			}
			if (!_expansionStateInitialized)
			{
                toolboxView.SetIsExpanded(_chartsGroupName, true);

				_expansionStateInitialized = true;
			}

            DataView dataTree = _toolboxView.Workspace.GetView("Data", true) as DataView;

            // Entries are relevant only while the Data view exists and its control is visible.
            return ((dataTree != null) && (dataTree.Control.Visible));
		}

		/// <summary>
		/// Handles the OnDragDrop event, if the toolbox entries are designed as drop targets.
		/// </summary>
		public void OnDragDrop(DragEventArgs args, ToolboxView toolboxView)
		{
		}

		/// <summary>
		/// Handles the OnDragEnter event, if the toolbox entries are designed as drop targets.
		/// </summary>
		public bool OnDragEnter(DragEventArgs args, ToolboxView toolboxView)
		{
            // Dropping is always refused.
            args.Effect = DragDropEffects.None;
            return false;
		}

		/// <summary>
		/// Handles the double click event on the specified entry from the ToolboxEntries collection.
		/// </summary>
		public void OnEntryDoubleClicked(IToolboxEntry entry, ToolboxView toolboxView)
		{
			// The tag is assumed to be the Type stored by InitializeEntries.
			var type = (Type)entry.Tag;
			var attributes = type.GetCustomAttributes(typeof(DXChartAttribute), false);
			if (attributes.Length == 0)
			{
				throw new InvalidOperationException(SystemMessage.Format("DXChartAttribute Expected"));
			}
			var dxchartAttribute = (DXChartAttribute)attributes[0];
			var chartType = dxchartAttribute.ChartType;
			toolboxView.InvokeOperation("CreateChart", delegate
			{
				DataReference dataReference;
                // Uses the response point from the last rebuild, while SelectedModel is read again
                // when the operation runs.
                if (_selectedResponsePoint != null)
				{
					dataReference = CreateResponsePointChartCommand.InvokeAndWait(CurrentContext.AsCommandContext, _selectedResponsePoint, null, chartType);
				}
				else
				{
					dataReference = CreateChartCommand.InvokeAndWait(CurrentContext.AsCommandContext, this.SelectedModel, null, chartType, null);
				}
				if (dataReference != null)
				{
                    // The new chart is selected in the tree before it is updated.
                    DXTreeModel.SetSelection(toolboxView.Workspace, new Tag(dataReference));
					UpdateChartCommand.InvokeAndWait(CurrentContext.AsCommandContext, dataReference, null, false);
				}
			});
		}

        /// <summary>
        /// Gets the list of the allowed column labels.
        /// If the return value is null, all labels are visible.
        /// </summary>
        public List<string> ColumnLabels
        {
            get { return null; }
        }

        /// <summary>
        /// Raised when the toolbox entries have been rebuilt.
        /// </summary>
        public event EventHandler RequestedRefresh;

        /// <summary>
        /// Handles the reception of a project event
        /// </summary>
        public void Receive(IEvent eventInformation)
        {
            if (eventInformation.Topic == "Project")
            {
                switch (eventInformation.Name)
                {
                    // Suspension only affects SelectedModel; entries already built stay until the
                    // next rebuild.
                    case "ProjectAboutToRecover":
                    case "ProjectAboutToReplace":
                    case "ProjectAboutToRevert":
                    case "ProjectAboutToUnarchive":
                        _isSuspended = true;
                        return;

                    case "ProjectRecovered":
                    case "ProjectReplaced":
                    case "ProjectReverted":
                    case "ProjectUnarchived":
                        _isSuspended = false;
                        return;
                }
            }
            else if (eventInformation is DXModelUpdatedEvent)
			{
				// Model updates rebuild regardless of workspace; InitializeEntries itself gives up
				// if the view is gone.
				InitializeEntries(false);
			}
			else if (eventInformation is DXOutlineSelectionChangedEvent)
			{
				if (_toolboxView != null && ((DXOutlineSelectionChangedEvent)eventInformation).View.Workspace == _toolboxView.Workspace)
				{
					InitializeEntries(false);
				}
			}
			else if (eventInformation is ActiveViewChangedEvent)
			{
				if (_toolboxView != null && ((ActiveViewChangedEvent)eventInformation).Workspace == _toolboxView.Workspace)
				{
					// Passes true, so switching views rebuilds only when the selected model
					// differs from the one last built.
					InitializeEntries(true);
				}
			}
		}

		/// <summary>
		/// Dispose resources
		/// </summary>
		public void Dispose()
		{
            // The event manager is checked for null before unsubscribing.
            if (UIManager.Instance.EventManager != null)
            {
                UIManager.Instance.EventManager.Unsubscribe(this);
            }

            if (_uiSelectionObserver != null)
            {
                // The observer is stopped before the handler is removed, so no further callbacks
                // reach InitializeEntries.
                _uiSelectionObserver.Stop();
                _uiSelectionObserver.OnReceive -= uiSelectionObserver_OnReceive;
            }
		}
    }
}
