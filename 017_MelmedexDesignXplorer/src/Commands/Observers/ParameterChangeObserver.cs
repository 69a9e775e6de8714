using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands.Observers
{
    /// <summary>
    /// Clears the cached design points when parameters change or design points are outdated for a
    /// non-parametric reason.
    /// </summary>
    class ParameterChangeObserver : IEventObserver
    {

        public ParameterChangeObserver()
        {
            // The parameter-set handler is static, and Disconnect removes only the event-manager
            // subscription, not this one.
            var unmanagedSynchronizer = Singleton<UnmanagedParameterSynchronizer>.Instance;

            // Subscribe to changes in the parameterSet
            unmanagedSynchronizer.OnParameterSetChanged += UnmanagedParameterSynchronizer_OnParameterSetChanged;

            // Subscribe to events from parameter containers
            EventManager.FrameworkInstance.SubscribeTopic(this, "DesignPoint");            
            
        }

        public void Receive(IEvent eventInfo)
        {
            if (eventInfo is StandardEvent
                && eventInfo.Source == "ParameterContainer"
                && eventInfo.Topic == "DesignPoint")
            {
                // Other DesignPoint events from ParameterContainer are ignored.
                if (eventInfo.Name == "DesignPointsOutdatedNonParametrically")
                {
                    // The flag is negated, so the cache is cleared only when the change was not
                    // limited to the active design point. A missing or non-bool value makes the
                    // cast throw.
                    bool activeDPOnly = !((bool)eventInfo.GetData("ActiveDesignPointOnly"));

                    if (activeDPOnly)
                    {
                        // InvokeAndWait means the cache is cleared before Receive returns.
                        ClearDesignPointsCacheCommand.InvokeAndWait(CurrentContext.AsCommandContext, 
                        Message.Format("A non parametric change has occurred in an analysis system"));
                    }
                }
            }
        }

        /// <summary>
        /// Clears the design points cache when a derived input expression or a parameter quantity changes
        /// </summary>
        /// <param name="immutableId">id of the changed parameter</param>
        /// <param name="changeType">kind of change</param>
        private static void UnmanagedParameterSynchronizer_OnParameterSetChanged(string immutableId,
            enumParameterSetChangeTypes changeType)
        {
            // If we have a change to a parameter expression, we want to
            // mark all the design points initialized as dirty.
            if (changeType == enumParameterSetChangeTypes.DerivedInputExpressionChanged)
            {
                // The message names the changed parameter by its immutable id.
                ClearDesignPointsCacheCommand.InvokeAndWait(CurrentContext.AsCommandContext, 
                Message.Format("The expression of the derived input parameter {0} has been changed", immutableId));
                return;
            }

            if (changeType == enumParameterSetChangeTypes.QuantityChanged)
            {
                ClearDesignPointsCacheCommand.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, 
                Message.Format("The quantity has changed for parameter {0}", immutableId));
                return;
            }
        }

        /// <summary>
        /// This unsubscribes this object from various events
        /// </summary>
        public void Disconnect()
        {
            // Unsubscribe is called only when subscribed, so calling Disconnect twice is harmless.
            if (EventManager.FrameworkInstance.IsObserverSubscribed(this))
            {
                EventManager.FrameworkInstance.Unsubscribe(this);
            }
        }
    }
}
