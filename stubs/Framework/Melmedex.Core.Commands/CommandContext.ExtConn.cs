// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Events;

namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        public event EventHandler<CommandCancellationStatusChangedEventArgs> CommandCancellationStatusChanged;

        /// <summary>
        /// Calls a method of a data object with the arguments it takes (others are left out): the
        /// command a run-time entity type defines under that name, run on the object (its Entity),
        /// else a method of the object's class.
        /// </summary>
        public void InvokeMethodWithValidArgsAndWait(DataReference reference, string method, ArgumentDictionary arguments)
        {
            DynamicDataObject dynamic = Project.GetDataObject(reference) as DynamicDataObject;
            System.Type commandType;
            if (dynamic == null || !dynamic.TypeSpec.Methods.TryGetValue(method, out commandType))
            {
                MethodInfo info = Project.GetDataObject(reference).GetType().GetMethod(method);
                if (info == null) throw new MissingMethodException(reference.Type, method);
                ArgumentDictionary valid = new ArgumentDictionary();
                foreach (ParameterInfo parameter in info.GetParameters())
                    if (arguments.ContainsKey(parameter.Name)) valid[parameter.Name] = arguments[parameter.Name];
                InvokeMethodAndWait(reference, method, valid);
                return;
            }
            ICommandBase command = (ICommandBase)Activator.CreateInstance(commandType);
            foreach (MemberInfo member in CommandManager.GetParameters(commandType))
            {
                object value = member.Name == "Entity" ? reference : arguments.ContainsKey(member.Name) ? arguments[member.Name] : null;
                if (value == null) continue;
                if (member is FieldInfo) ((FieldInfo)member).SetValue(command, value);
                else ((PropertyInfo)member).SetValue(command, value, null);
            }
            InvokeAsync(command).Wait();
        }
    }
}
