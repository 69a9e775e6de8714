// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        private static readonly Dictionary<string, Type> journaledEntityMethods = new Dictionary<string, Type>();

        /// <summary>The command journaled as the method of the data object's entity type ([DataEntityMethodForJournaling]), or null.</summary>
        private static Type JournaledEntityMethod(object target, string method)
        {
            DataObject data = target as DataObject;
            if (data == null) return null;
            string key = data.EntityType + "." + method;
            lock (journaledEntityMethods)
            {
                Type found;
                if (!journaledEntityMethods.TryGetValue(key, out found))
                    journaledEntityMethods[key] = found = AppDomain.CurrentDomain.GetAssemblies().SelectMany(LoadableTypes)
                        .FirstOrDefault(t => t.GetCustomAttributes(typeof(DataEntityMethodForJournalingAttribute), false)
                            .Cast<DataEntityMethodForJournalingAttribute>().Any(a => a.EntityType == data.EntityType && a.MethodName == method));
                return found;
            }
        }

        private static Type[] LoadableTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }
    }
}
