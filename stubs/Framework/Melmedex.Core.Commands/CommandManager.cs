// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Melmedex.Core.Framework;

namespace Melmedex.Core.Commands
{
    /// <summary>
    /// Registry of the [Command]/[Query] classes of the loaded add-ins. A command is found by its
    /// Namespace.Name, by its bare Name, or by its deprecated alias (bare or with the namespace).
    /// </summary>
    public partial class CommandManager
    {
        private readonly Dictionary<string, List<Type>> byName = new Dictionary<string, List<Type>>(StringComparer.Ordinal);

        public CommandManager(Session session)
        {
            RootContext = new CommandContext(session);
        }

        public IFullContext RootContext { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterAllFromExecutingAssembly() { RegisterAll(Assembly.GetCallingAssembly()); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnregisterAllFromExecutingAssembly() { UnregisterAll(Assembly.GetCallingAssembly()); }

        public void RegisterAll(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes().Where(t => typeof(ICommandBase).IsAssignableFrom(t) && !t.IsAbstract))
            {
                CommandAttribute attribute = (CommandAttribute)Attribute.GetCustomAttribute(type, typeof(CommandAttribute));
                if (attribute != null) Register(type, attribute);
            }
        }

        public void UnregisterAll(Assembly assembly)
        {
            foreach (List<Type> types in byName.Values) types.RemoveAll(t => t.Assembly == assembly);
        }

        private void Register(Type type, CommandAttribute attribute)
        {
            string ns = attribute.Namespace ?? NamespaceAttribute.Of(type);
            // A query named by its class answers to that name without "Query" too, as its invokers and status queries name it.
            string bare = attribute.Name == null && typeof(IQuery).IsAssignableFrom(type) && type.Name.EndsWith("Query") ? type.Name.Substring(0, type.Name.Length - 5) : null;
            foreach (string name in new[] { attribute.Name ?? DocumentCommandAttribute.NameOf(type), attribute.DeprecatedAlias, bare })
            {
                if (string.IsNullOrEmpty(name)) continue;
                Add(name, type);
                if (!string.IsNullOrEmpty(ns)) Add(ns + "." + name, type);
            }
        }

        private void Add(string name, Type type)
        {
            List<Type> types;
            if (!byName.TryGetValue(name, out types)) byName[name] = types = new List<Type>();
            if (!types.Contains(type)) types.Add(type);
        }

        /// <summary>The command class registered under the name; where several share a bare name, the one of the preferred assembly.</summary>
        public Type FindCommandType(string name, Assembly preferred = null)
        {
            name = ResolveNamespaceAlias(name);
            List<Type> types;
            if (!byName.TryGetValue(name, out types) || types.Count == 0)
                throw new KeyNotFoundException("No command or query is registered as '" + name + "'.");
            if (types.Count == 1) return types[0];
            Type own = types.FirstOrDefault(t => t.Assembly == preferred);
            if (own != null) return own;
            throw new AmbiguousMatchException("Several commands are registered as '" + name + "': " + string.Join(", ", types.Select(t => t.FullName)));
        }

        /// <summary>The [Parameter] fields and properties of a command class.</summary>
        public static IEnumerable<MemberInfo> GetParameters(Type commandType)
        {
            return commandType.GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => (m is FieldInfo || m is PropertyInfo) && Attribute.IsDefined(m, typeof(ParameterAttribute)));
        }

        /// <summary>Creates the command registered under the name with its [Parameter] members set from the arguments.</summary>
        public ICommandBase Create(string name, ArgumentDictionary arguments, Assembly preferred = null)
        {
            Type type = FindCommandType(name, arguments, preferred);
            ICommandBase command = (ICommandBase)Activator.CreateInstance(type);
            var parameters = new Dictionary<string, MemberInfo>();
            foreach (MemberInfo m in GetParameters(type))
            {
                ParameterAttribute attribute = (ParameterAttribute)Attribute.GetCustomAttribute(m, typeof(ParameterAttribute));
                parameters[attribute.Name ?? m.Name] = m;
                if (!string.IsNullOrEmpty(attribute.DeprecatedAlias)) parameters[attribute.DeprecatedAlias] = m;
            }
            FillDefaults(command, parameters.Values);
            // A field named by its scripting description alone ([CommandParameter("Setup")], 063's generated commands) is one too.
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var described = (Melmedex.Core.Scripting.Description.CommandParameterAttribute)Attribute.GetCustomAttribute(f, typeof(Melmedex.Core.Scripting.Description.CommandParameterAttribute));
                if (described != null && described.Name != null && !parameters.ContainsValue(f)) parameters[described.Name] = f;
            }
            foreach (KeyValuePair<string, object> argument in arguments ?? new ArgumentDictionary())
            {
                MemberInfo member;
                if (!parameters.TryGetValue(argument.Key, out member))
                    throw new ArgumentException("The command '" + name + "' has no parameter '" + argument.Key + "'.");
                if (member is FieldInfo) ((FieldInfo)member).SetValue(command, argument.Value);
                else ((PropertyInfo)member).SetValue(command, argument.Value, null);
            }
            FillMissingOutputs(command, parameters.Values);
            return command;
        }
    }
}
