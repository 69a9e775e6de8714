// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Melmedex.Core.Commands
{
    public partial class CommandManager
    {
        /// <summary>Gives every output parameter the caller left out an output of its own, as the host does.</summary>
        private static void FillMissingOutputs(ICommandBase command, IEnumerable<MemberInfo> parameters)
        {
            foreach (MemberInfo member in parameters)
            {
                var field = member as FieldInfo;
                var property = member as PropertyInfo;
                Type type = field != null ? field.FieldType : property.PropertyType;
                if (!typeof(IOutput).IsAssignableFrom(type) || type.IsAbstract) continue;
                if ((field != null ? field.GetValue(command) : property.GetValue(command, null)) != null) continue;
                if (field != null) field.SetValue(command, Activator.CreateInstance(type));
                else if (property.CanWrite) property.SetValue(command, Activator.CreateInstance(type), null);
            }
        }
    }
}
