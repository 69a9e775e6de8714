// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Utilities
{
    /// <summary>Types registered under a key (e.g. a container type), created on request.</summary>
    public static partial class Factory<T> where T : class
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static void RegisterType(Type type, string key) { types[key] = type; }

        /// <summary>A new instance of the type registered under the key; null where none is.</summary>
        public static T Create(string key)
        {
            Type type;
            return types.TryGetValue(key, out type) ? (T)Activator.CreateInstance(type) : null;
        }
    }
}
