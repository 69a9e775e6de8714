// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melmedex.UI.Views
{
    /// <summary>Finds the view class registered (RegisterView) under a name in the loaded assemblies; a class found is
    /// kept (each session's workspace asks for the host's panes).</summary>
    public static class ViewRegistry
    {
        private static readonly Dictionary<string, Type> found = new Dictionary<string, Type>();

        public static Type Find(string name)
        {
            lock (found)
            {
                Type type;
                if (!found.TryGetValue(name, out type) && (type = Scan(name)) != null) found[name] = type;
                return type;
            }
        }

        private static Type Scan(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type type in types)
                {
                    var attribute = (RegisterViewAttribute)Attribute.GetCustomAttribute(type, typeof(RegisterViewAttribute));
                    if (attribute != null && attribute.Name == name) return type;
                }
            }
            return null;
        }
    }
}
