/*
 * Relays monitoring notifications from the UI event manager to three .NET events that other
 * classes attach handlers to. The constructor subscribes this object with a monitoring filter.
 * Receive maps the event's Source string to a private raiser: "StartMonitoring" raises OnStart
 * with the event's model, "StopMonitoring" raises OnStop, and "DataUpdated" raises OnDataPushed.
 * Dispose removes the subscription.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.UI;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.GUI.Synchronizers
{
    internal class MonitoringObserver : IEventObserver, IDisposable
    {
        public MonitoringObserver()
        {
            // Set events
            UIManager.Instance.EventManager.Subscribe(this, new DXMonitoringEventFilter());
        }

        public event OnStartMonitoringHandler OnStart;
        public event OnDataPushedHandler OnDataPushed;
        public event OnStopMonitoringHandler OnStop;

        private void Start(DataReference model)
        {
            // A raiser does nothing when no handler is attached, because invoking a null delegate
            // would throw.
            if (OnStart != null)
                OnStart(model);
        }

        private void Stop()
        {
            if (OnStop != null)
                OnStop();
        }

        private void DataPushed()
        {
            if (OnDataPushed != null)
                OnDataPushed();
        }

        /// <summary>
        /// Event callback for Monitoring events. This method dispatches the monitoring
        /// events to appropriate Start/Stop/DataPushed handling methods.
        /// </summary>
        /// <param name="eventInformation">The event data.</param>
        public void Receive(IEvent eventInformation)
        {
            switch (eventInformation.Source)
            {
                case "StartMonitoring":
                    {
                        // Only the start case casts to DXMonitoringEvent, so an event with this
                        // Source but another type throws InvalidCastException here.
                        DataReference model = ((DXMonitoringEvent)eventInformation).Model;
                        Start(model);
                        break;
                    }
                case "StopMonitoring":
                    {
                        Stop();
                        break;
                    }
                case "DataUpdated":
                    {
                        DataPushed();
                        break;
                    }
                // Any other Source string is ignored.
                default:
                    {
                        break;
                    }
            }
        }

        public void Dispose()
        {
            UIEventManager eventManager = UIManager.Instance.EventManager;
            // The subscription is removed only while the event manager is still available.
            if (eventManager != null)
                eventManager.Unsubscribe(this);
        }
    }
}
