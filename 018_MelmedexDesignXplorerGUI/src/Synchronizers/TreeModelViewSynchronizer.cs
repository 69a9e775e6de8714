/*
 * Drives a data view's tree table from schematic selections and change events. SetModel points a
 * single TreeTableAdapter, which wraps a DXTreeModel, at the selected model's container and
 * installs it as the view's table model. Receive and the monitoring callbacks then ask whatever
 * model the view holds to notify its observers. Events are ignored while suspended. The
 * constructor subscribes, resumes at once to force a first update, and hooks the monitoring
 * events, whose notifications reach the tree model before each refresh.
 */
using System;
using System.Collections.ObjectModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.ProjectSchematic.Data;
using Melmedex.UI;
using Melmedex.UI.Views;

namespace Melmedex.DesignXplorer.GUI.Synchronizers
{
    public sealed class TreeModelViewSynchronizer : IEventObserver, IViewSynchronizer, IDisposable
    {
        private readonly DataView _view;

        /// <summary>
        /// Starting as true lets the constructor's ResumeUISync call flip the flag and force the
        /// initial update.
        /// </summary>
        private bool _bSuspended = true;

        // This tree model will be used by the View, so we don't want to dispose it.
        private readonly DXTreeModel _dxTreeModel;

        // This treetable adapter will be used by the View, so we don't want to dispose it.
        private readonly TreeTableAdapter _treeTableAdapter;

        /// <summary>
        /// Kept so that Dispose can detach the three handlers; it stays null when no observer is
        /// given.
        /// </summary>
        private readonly MonitoringObserver _monitoringObserver;

        internal TreeModelViewSynchronizer(DataView view, MonitoringObserver monitoringObserver)
        {
            _view = view;

            UIEventManager eventManager = UIManager.Instance.EventManager;
            eventManager.Subscribe(this, new DXContainersOutputsResetEventsFilter());
            eventManager.Subscribe(this, new DXTreeModelChangedEventFilter());

            string cpTypeString = TypeSpecAttribute.GetTypeString(typeof (ComponentEntity));
            eventManager.SubscribeData(this, cpTypeString, null, null);

            ResumeUISync();
            if (monitoringObserver != null)
            {
                _monitoringObserver = monitoringObserver;
                monitoringObserver.OnStart += this.OnStartMonitoring;
                monitoringObserver.OnDataPushed += this.OnDataPushed;
                monitoringObserver.OnStop += this.OnStopMonitoring;
            }

            _dxTreeModel = new DXTreeModel();
            _treeTableAdapter = new TreeTableAdapter {TreeModel = _dxTreeModel};
        }

        private void OnStartMonitoring(DataReference model)
        {
            _dxTreeModel.OnStartMonitoring(model);
            Update();
        }

        private void OnDataPushed()
        {
            _dxTreeModel.OnDataPushed();
            Update();
        }

        private void OnStopMonitoring()
        {
            _dxTreeModel.OnStopMonitoring();
            Update();
        }

        #region Receive Callback method

        /// <summary>
        /// Receive callback method for tree table.
        /// </summary>
        /// <param name="eventInformation">The event that occurred.</param>
        public void Receive(IEvent eventInformation)
        {
            // Events that arrive during suspension are dropped, not queued; ResumeUISync forces a
            // single update instead.
            if (_bSuspended || _view == null)
                return;

            // To avoid refreshing the view unnecessarily, check if the event is for modification of entities
            if (_view.TableModel != null)
            {
                bool fireUpdate = true;

                //Process Host events
                StandardDataEvent standardDataEvent = eventInformation as StandardDataEvent;
                // EntityModified events refresh the view only when DisplayText is among the
                // changed properties, and every other received event refreshes it. Example:
                // ["Name"] gives no update, while ["DisplayText", "Name"] gives one.
                if (standardDataEvent != null && standardDataEvent.Name == "EntityModified")
                {
                    // If the modified entity properties are other than DisplayText, do not update the view
                    var entityModifiedProperties = ((ReadOnlyCollection<string>)standardDataEvent.GetData("Properties"));
                    if (!entityModifiedProperties.Contains("DisplayText"))
                        fireUpdate = false;
                }

                if (fireUpdate)
                    Update();
            }
        }

        #endregion

        #region IViewSynchronizer interface implementations

        public void SetModel(DataReference model, string cellCoordinates, string cellDisplayText)
        {
            if (model == null)
                throw new ArgumentNullException("model");

            // The same adapter is reused for every model; only its tree context and label change.
            _treeTableAdapter.TreeContext = model.Container;
            _view.TableModel = _treeTableAdapter;
            _treeTableAdapter.Label = Addin.BuildLabelForSchematicSelection(cellCoordinates, cellDisplayText);

            _view.TabText = null;
        }

        public void Cleanup()
        {
            // Detaches the adapter from the view but keeps the subscriptions and the tree model
            // for the next SetModel.
            _view.UnhookViewModel(_treeTableAdapter);
        }

        public void Update()
        {
            // Notifies whatever model the view currently holds, which need not be this adapter.
            if (_view != null && _view.TableModel != null)
                _view.TableModel.NotifyObservers(ViewModelEvent.UPDATE);
        }

        public void SuspendUISync(bool saveCurrentSelection)
        {
            _bSuspended = true;
        }

        public void ResumeUISync()
        {
            // The update fires only on a real change out of suspension, so a repeated resume does
            // nothing.
            if (_bSuspended)
            {
                _bSuspended = false;
                // we force an update after calling resume UISync
                Update();
            }
        }
        
        public void Dispose()
        {
            // The event manager subscription is removed first; the monitoring handlers are
            // detached next so that the observer stops calling into this instance.
            if (UIManager.Instance.EventManager != null)
                UIManager.Instance.EventManager.Unsubscribe(this);

            // Unsubscribe from the Monitoring events
            if (_monitoringObserver != null)
            {
                _monitoringObserver.OnStart -= this.OnStartMonitoring;
                _monitoringObserver.OnDataPushed -= this.OnDataPushed;
                _monitoringObserver.OnStop -= this.OnStopMonitoring;
            }
        }

        #endregion
    }
}
