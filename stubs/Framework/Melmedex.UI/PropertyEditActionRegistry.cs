// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.UI
{
    /// <summary>The GUI operations that edit an entity property from the properties view, by entity type and property.</summary>
    public static partial class PropertyEditActionRegistry
    {
        public enum ActivationMode
        {
            BodyActivate,
            ButtonActivate,
            DoubleClick,
            SingleClick,
            Hover
        }

        private static readonly Dictionary<string, KeyValuePair<Type, ActivationMode>> actions = new Dictionary<string, KeyValuePair<Type, ActivationMode>>();

        public static void RegisterAction(string entityType, string property, Type operation, ActivationMode mode)
        {
            lock (actions) actions[entityType + "." + property] = new KeyValuePair<Type, ActivationMode>(operation, mode);
        }

        /// <summary>The operation registered for the property, or null.</summary>
        public static Type GetAction(string entityType, string property)
        {
            KeyValuePair<Type, ActivationMode> action;
            lock (actions) return actions.TryGetValue(entityType + "." + property, out action) ? action.Key : null;
        }
    }
}
