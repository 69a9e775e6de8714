// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Reflection;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        /// <summary>
        /// Runs the command an entity type names for a method ([DataEntityMethod]): its Entity
        /// parameter gets the entity, the others the arguments of the same name, and the value of
        /// its return output is the result.
        /// </summary>
        private object InvokeEntityMethod(Type commandType, DataReference entity, ArgumentDictionary arguments)
        {
            ICommandBase command = (ICommandBase)Activator.CreateInstance(commandType);
            IOutput result = null;
            foreach (MemberInfo member in CommandManager.GetParameters(commandType))
            {
                Type type = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
                object value;
                if (member.Name == "Entity") value = entity;
                else if (arguments != null && arguments.TryGetValue(member.Name, out value)) { }
                else if (typeof(IOutput).IsAssignableFrom(type))
                {
                    value = Activator.CreateInstance(type);
                    if (((ParameterAttribute)Attribute.GetCustomAttribute(member, typeof(ParameterAttribute))).IsReturnValue) result = (IOutput)value;
                }
                else continue;
                if (member is FieldInfo) ((FieldInfo)member).SetValue(command, value);
                else ((PropertyInfo)member).SetValue(command, value, null);
            }
            Run(command, this).Wait();
            return result == null ? null : result.Value;
        }
    }
}
