// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using System.Reflection;

namespace Melmedex.UI.Views
{
    /// <summary>Finds the view class registered (RegisterView) under a name in the loaded assemblies.</summary>
    public static class ViewRegistry
    {
        public static Type Find(string name)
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
