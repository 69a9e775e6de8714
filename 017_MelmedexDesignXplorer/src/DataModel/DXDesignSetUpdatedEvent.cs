using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.DataModel
{
    #region DXDesignSetUpdatedEvent

    /// <summary>
    /// Events raised when the design set has changed due to points created/edited.
    /// </summary>
    public class DXDesignSetUpdatedEvent : DXModelUpdatedEvent
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="DXDesignSetUpdatedEvent" /> class.
        /// </summary>
        /// <param name="model"> model reference associated with this event. </param>
        /// <param name="ds"> changed design set. </param>
        /// <param name="source"> source of the event. </param>
        public DXDesignSetUpdatedEvent(DataReference model, IDesignSet ds, string source)
            : base(model, source)
        {
           // The base constructor has already added Model, so both entries may be present.
           if (ds != null)
           {
              AddData("DesignSet", ds);
           }
        }

        /// <summary>
        /// Gets the design set that has changed.
        /// </summary>
        public IDesignSet DesignSet
        {
            get
            {
                // Uses as, so a missing entry or one of the wrong type gives null.
                return GetData("DesignSet") as IDesignSet;
            }
        }
    }

    /// <summary>
    /// Filter for DX Design Set updated event.
    /// </summary>
    public class DXDesignSetUpdatedEventFilter : IEventFilter
    {
        /// <summary>
        /// Determines whether the event information match the event for which this filter is registered.
        /// </summary>
        /// <param name="eventInfo"> Event to process. </param>
        /// <returns> true if this is an event to which corresponds the filter; otherwise, false. </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Also matched by DXModelUpdatedEventFilter, since this type derives from
            // DXModelUpdatedEvent.
            return eventInfo is DXDesignSetUpdatedEvent;
        }
    }


    #endregion
}
