// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.UI
{
    public static partial class PropertyEditActionRegistry
    {
        /// <summary>The operation that edits the properties of a spec kind (its type string), on a double click.</summary>
        public static void RegisterAction(string specType, Type operation) { RegisterAction(specType, operation, ActivationMode.DoubleClick); }

        public static void RegisterAction(string specType, Type operation, ActivationMode mode)
        {
            lock (actions) actions[specType] = new KeyValuePair<Type, ActivationMode>(operation, mode);
        }

        /// <summary>The operation registered for the spec kind, or null.</summary>
        public static Type GetAction(string specType)
        {
            KeyValuePair<Type, ActivationMode> action;
            lock (actions) return actions.TryGetValue(specType, out action) ? action.Key : null;
        }
    }
}
