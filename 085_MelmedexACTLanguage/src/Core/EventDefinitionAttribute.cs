using System;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// Attribute for event definition
    /// </summary>
    public class EventDefinitionAttribute : Attribute
    {
        /// <summary>
        /// Event name (readonly type as it shall be different for each event)
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Event description (should contain detailed documentation for users)
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Constructor for the event definition attribute
        /// </summary>
        /// <param name="name">Unique event name</param>
        public EventDefinitionAttribute(string name)
        {
            // Name is set only here, so it must be the positional argument; Description stays
            // settable by name. Null or duplicates pass unchecked.
            Name = name;
        }
    }
}
