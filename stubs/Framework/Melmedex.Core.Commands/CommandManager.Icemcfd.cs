// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melmedex.Core.Commands
{
    public partial class CommandManager
    {
        /// <summary>Registers an add-in's commands; those without a namespace of their own go under the add-in's journal namespace too.</summary>
        public void RegisterAll(Assembly assembly, string journalNamespace)
        {
            RegisterAll(assembly);
            foreach (Type type in assembly.GetTypes().Where(t => typeof(ICommandBase).IsAssignableFrom(t) && !t.IsAbstract))
            {
                CommandAttribute attribute = (CommandAttribute)Attribute.GetCustomAttribute(type, typeof(CommandAttribute));
                if (attribute == null || !string.IsNullOrEmpty(attribute.Namespace)) continue;
                foreach (string name in new[] { attribute.Name, attribute.DeprecatedAlias })
                    if (!string.IsNullOrEmpty(name)) Add(journalNamespace + "." + name, type);
            }
        }

        /// <summary>Gives the optional parameters their declared defaults; the arguments set afterwards override them.</summary>
        private static void FillDefaults(ICommandBase command, IEnumerable<MemberInfo> parameters)
        {
            foreach (FieldInfo field in parameters.OfType<FieldInfo>().Distinct())
            {
                ParameterAttribute attribute = (ParameterAttribute)Attribute.GetCustomAttribute(field, typeof(ParameterAttribute));
                if (attribute.IsOptional && attribute.Default != null && field.FieldType.IsInstanceOfType(attribute.Default)) field.SetValue(command, attribute.Default);
            }
        }
    }
}
