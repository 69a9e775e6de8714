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
            // Where two add-ins journal a method of the same entity type, the one of the entity's container type is meant.
            string containerType = data.Container != null ? data.Container.Type : null;
            string key = containerType + "/" + data.EntityType + "." + method;
            lock (journaledEntityMethods)
            {
                Type found;
                if (!journaledEntityMethods.TryGetValue(key, out found))
                    journaledEntityMethods[key] = found = AppDomain.CurrentDomain.GetAssemblies().SelectMany(LoadableTypes)
                        .Select(t => new { Type = t, Journaled = t.GetCustomAttributes(typeof(DataEntityMethodForJournalingAttribute), false)
                            .Cast<DataEntityMethodForJournalingAttribute>().Where(a => a.EntityType == data.EntityType && a.MethodName == method).ToList() })
                        .Where(t => t.Journaled.Count > 0).OrderBy(t => t.Journaled.Any(a => a.ContainerType == containerType) ? 0 : 1)
                        .Select(t => t.Type).FirstOrDefault();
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
