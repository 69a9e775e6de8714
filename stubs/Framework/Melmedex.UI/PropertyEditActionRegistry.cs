// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.UI
{
    /// <summary>The GUI operations that edit an entity property from the property view (its button), by entity type and property.</summary>
    public static partial class PropertyEditActionRegistry
    {
        /// <summary>When the property view offers the action (flags).</summary>
        [Flags]
        public enum ActivationMode
        {
            None = 0
        }

        private static readonly Dictionary<KeyValuePair<string, string>, Type> actions = new Dictionary<KeyValuePair<string, string>, Type>();

        public static void RegisterAction(string entityType, string propertyName, Type operation, ActivationMode mode)
        {
            lock (actions) actions[new KeyValuePair<string, string>(entityType, propertyName)] = operation;
        }

        /// <summary>The operation registered for the property, or null.</summary>
        public static Type GetAction(string entityType, string propertyName)
        {
            Type operation;
            lock (actions) return actions.TryGetValue(new KeyValuePair<string, string>(entityType, propertyName), out operation) ? operation : null;
        }
    }
}
