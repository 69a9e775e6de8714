// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Creates a project parameter bound to an entity property.</summary>
    public static partial class CreateParameterCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference entity, string propertyName, string expression, bool isOutput, string quantityName, string displayText)
        {
            var parameter = new Parameter("P", Parameter.GetContainer(context))
            {
                DisplayText = displayText,
                Usage = isOutput ? ParameterUsage.Output : ParameterUsage.Input,
                Value = context.Project.GetProperty(entity, propertyName)
            };
            parameter.Bindings.Add(new KeyValuePair<DataReference, string>(entity, propertyName));
            return parameter.GetDataReference();
        }
    }

    public static partial class CreateInputParameterCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, string displayText, DataReference entity, string propertyName)
        {
            return CreateParameterCommand.InvokeAndWait(context, entity, propertyName, null, false, null, displayText);
        }
    }

    public static partial class CreateOutputParameterCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, string displayText, DataReference entity, string propertyName)
        {
            return CreateParameterCommand.InvokeAndWait(context, entity, propertyName, null, true, null, displayText);
        }
    }

    /// <summary>Unbinds a parameter from an entity property.</summary>
    public static partial class DisassociateParameterCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference parameter, DataReference entity, string propertyName)
        {
            context.Project.Bind<Parameter>(parameter).Bindings.RemoveAll(b => b.Key.Equals(entity) && b.Value == propertyName);
        }
    }

    public static partial class DeleteParameterCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference parameter)
        {
            Parameter.GetContainer(context).Remove(context.Project.Bind<Parameter>(parameter));
        }
    }
}
