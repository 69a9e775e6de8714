// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.UI
{
    /// <summary>The GUI operations that edit properties: by spec kind, or by entity type and property.</summary>
    public static partial class PropertyEditActionRegistry
    {
        public enum ActivationMode
        {
            DoubleClick,
            SingleClick,
            Hover
        }

        private static readonly Dictionary<string, Tuple<Type, ActivationMode>> actions = new Dictionary<string, Tuple<Type, ActivationMode>>();

        public static void RegisterAction(string specType, Type operation) { RegisterAction(specType, operation, ActivationMode.DoubleClick); }

        public static void RegisterAction(string specType, Type operation, ActivationMode mode) { actions[specType] = Tuple.Create(operation, mode); }

        public static void RegisterAction(string entityType, string property, Type operation, ActivationMode mode) { actions[entityType + "." + property] = Tuple.Create(operation, mode); }

        /// <summary>The operation registered for the key (a spec kind, or "entity type.property"); null where none is.</summary>
        public static Type GetAction(string key)
        {
            Tuple<Type, ActivationMode> action;
            return actions.TryGetValue(key, out action) ? action.Item1 : null;
        }
    }
}
