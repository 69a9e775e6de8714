/*
 * Watches one chart entity and refreshes its results when the chart is modified. Construction
 * subscribes to the chart's type, container and name through the framework event manager; this is
 * skipped for a null chart. Receive ignores events while UpdateMonitor reports the chart's
 * container active. On an EntityModified event it passes the event's command context and the
 * modified property names to Addin.UpdateResults. Dispose unsubscribes if still subscribed and
 * drops the chart reference.
 */
namespace Melmedex.DesignXplorer.DataModel
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Events;
    using Melmedex.DesignXplorer.Commands;
    using System;
    using Melmedex.Utilities;
    public class ChartTracker : IEventObserver, IDisposable
    {
        private DataReference _chart;
        public ChartTracker(DataReference chart)
        {
            if (chart != null)
            {
                _chart = chart;
                Melmedex.Core.Events.EventManager.FrameworkInstance.SubscribeData(this, _chart.Type, _chart.DataIdentifier.Container, _chart.Name);
            }
        }

        public void Dispose()
        {
            if (Melmedex.Core.Events.EventManager.FrameworkInstance.IsObserverSubscribed(this))
            {
                Melmedex.Core.Events.EventManager.FrameworkInstance.Unsubscribe(this);
            }
            _chart = null;
        }

        public void Receive(IEvent eventInfo)
        {
            if (Singleton<UpdateMonitor>.Instance.IsActive(_chart.Container))
            {
                return;
            }
            var standardDataEvent = eventInfo as Melmedex.Core.Events.StandardDataEvent;
            if (standardDataEvent != null && standardDataEvent.Name == "EntityModified")
            {
                var context = (IFullContext)standardDataEvent.GetData("CommandContext");
                // The property names are copied into a new list, because UpdateResults takes a
                // List rather than the raw event payload.
                var properties = new List<string>((IEnumerable<string>)standardDataEvent.GetData("Properties"));
                Addin.UpdateResults(context, _chart, properties, false);
            }
        }
    }
}
