using System.Collections.Generic;
using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Events raised when the user applies new Preferences.
    /// </summary>
    public class DXPreferencesAppliedEvent : DXStandardEvent
    {
        /// <summary>
        /// Name of the event.
        /// </summary>
        public const string EventName = "DXPreferencesAppliedEvent";

        /// <summary>
        /// Initializes a new instance of the <see cref="DXPreferencesAppliedEvent" /> class.
        /// </summary>
        /// <param name="modifiedPreferences"> List of preferences that have been modified by the new settings. </param>
        /// <param name="source"> Source of the event. </param>
        public DXPreferencesAppliedEvent(List<string> modifiedPreferences, string source) : base(EventName, source)
        {
            // The list is stored by reference, so later changes by the caller show through
            // ModifiedPreferences.
            if (modifiedPreferences != null)
            {
                AddData("ModifiedPreferences", modifiedPreferences);
            }
        }

        /// <summary>
        /// Returns the list of DX preferences that have been modified (added or changed).
        /// </summary>
        public List<string> ModifiedPreferences
        {
            get
            {
                var data = GetData("ModifiedPreferences");
                // Null, not an empty list, when the event was built without a list.
                return data != null ? (List<string>)data : null;
            }
        }
    }

    /// <summary>
    /// Filter for DXPreferencesAppliedEvent.
    /// </summary>
    public class DXPreferencesAppliedEventFilter : IEventFilter
    {
        /// <summary>
        /// Determines whether the event information match the event for which this filter is registered.
        /// </summary>
        /// <param name="eventInfo"> Event to process. </param>
        /// <returns> true if this is an event to which corresponds the filter; otherwise, false. </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Matches on type alone, whatever preferences were modified.
            return eventInfo is DXPreferencesAppliedEvent;
        }
    }
}
