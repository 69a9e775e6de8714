// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Commands;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public static partial class DataContainerReferenceExtensions
    {
        /// <summary>
        /// Runs the command or query that the container's add-in offers under the method name
        /// ([DataContainerMethodForJournaling]), its parameters taken from the arguments.
        /// </summary>
        public static void InvokeMethodAndWait(this DataContainerReference container, IQueryContext context, string method, ArgumentDictionary arguments)
        {
            string containerType = context.Project.GetContainerType(container);
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(SafeTypes)
                .FirstOrDefault(t => t.GetCustomAttributes(typeof(DataContainerMethodForJournalingAttribute), false)
                    .Cast<DataContainerMethodForJournalingAttribute>().Any(a => a.ContainerType == containerType && a.MethodName == method));
            if (type == null)
                throw new MissingMethodException(containerType, method);
            var command = (CommandAttribute)Attribute.GetCustomAttribute(type, typeof(CommandAttribute));
            string name = command == null ? method : command.Name ?? DocumentCommandAttribute.NameOf(type);
            if (command != null && command.Namespace != null) name = command.Namespace + "." + name;
            context.InvokeAsync(name, arguments).Wait();
        }

        /// <summary>The assembly's types that load.</summary>
        internal static Type[] SafeTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }
    }
}
