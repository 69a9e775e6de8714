using System;
using System.Collections.Generic;
using Melmedex.Core.Events;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>
    /// Event observer for ParameterChanged events.  Forwards core events to a given ParameterChangedEventHandler.
    /// </summary>
    public class ParameterChangedObserver : IEventObserver
    {
        /// <summary>
        /// Constructor forwards core events to a ParameterChangedEventHandler in the core queue
        /// </summary>
        /// <param name="handler">Handler that implements the ParameterChangedEventHandler interface to handle the specific events.</param>
        public ParameterChangedObserver(IParameterChangedEventHandler handler)
        {
            // This observer subscribes to nothing itself; the caller must register it with a
            // filter such as ParameterChangedEventFilter.
            if (handler == null)
            {
                throw new System.ApplicationException("Must specify a valid handler object.");
            }
            _handler = handler;
        }

        /// <summary>
        /// Handles events coming in from the Framework
        /// </summary>
        /// <param name="eventInfo">The Melmedex event that is to be handled</param>
        public void Receive(IEvent eventInfo)
        {
            // Events are forwarded without further checks, so the correctness of the subscription
            // filter decides what the handler sees.
            _handler.HandleEvent(eventInfo);
        }

        /// Handler that was passed in, messages will be forwarded to this handler
        private IParameterChangedEventHandler _handler;

    }

    /// <summary>
    /// Event Filter Class for ParameterChangedEvent
    /// </summary>
    public class ParameterChangedEventFilter : StandardDataEventFilter
    {
        /// <summary>
        /// Creates a filter for parameter changes in the given data container.
        /// </summary>
        /// <param name="dcref">Data container whose events are observed.</param>
        public ParameterChangedEventFilter(DataContainerReference dcref) : base(null, dcref.Name, null)
        { }


        /// <summary>
        /// returns true if the eventInfo is an ParameterChangedEvent
        /// </summary>
        /// <param name="eventInfo">Melmedex event object</param>
        /// <returns>
        /// Returns true if eventInfo is an ParameterChangedEvent, false otherwise
        /// </returns>
        public override bool IsMatch(IEvent eventInfo)
        {
            // The cheap name test runs first so the base container match and the data lookups
            // happen only for EntityModified events.
            if (eventInfo.Name == "EntityModified" && base.IsMatch(eventInfo))
            {
                StandardDataEvent sde = eventInfo as StandardDataEvent;
                if (sde != null)
                {
                    DataReference dr = eventInfo.GetData("Entity") as DataReference;
                    // Only entities whose type starts with ParameterAdapter count, so
                    // modifications of other entities in the same container are ignored.
                    if (dr != null && dr.Type.StartsWith("ParameterAdapter"))
                    {
                        IEnumerable<string> properties = eventInfo.GetData("Properties") as IEnumerable<string>;
                        if (properties != null)
                        {
                            // The event matches only when "Value" is among the changed properties;
                            // changes to other parameter properties are ignored.
                            if (ListOperations.Contains<string>("Value", properties))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
