// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>An add-in exposes a property of its entity as a parameter, an input or an output, with its expression.</summary>
    [Command("ClientCreateParameter", Namespace = "Parameters")]
    public partial class ClientCreateParameterCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public string Property;

        [Parameter]
        public bool IsOutput;

        [Parameter(IsOptional = true)]
        public string Expression;

        [Parameter(IsOptional = true)]
        public string DisplayText;

        [Parameter(IsOptional = true)]
        public string ExpressionId;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> CreatedParameter;

        public void Execute(IFullContext context)
        {
            var parameter = new ParameterEntity(DisplayText ?? Property, Entity, Property, IsOutput, ParameterEntity.Parameters(context.Project))
            {
                Expression = Expression,
                ExpressionId = ExpressionId
            };
            // An input starts with the value of the property it exposes, as CreateParameterCommand's does.
            if (!IsOutput) parameter.Value = context.Project.GetProperty(Entity, Property);
            Output.SetIfNotNull(CreatedParameter, parameter.GetDataReference());
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, string Property, bool IsOutput, string Expression, string DisplayText, string ExpressionId)
        {
            var command = new ClientCreateParameterCommand { Entity = Entity, Property = Property, IsOutput = IsOutput, Expression = Expression, DisplayText = DisplayText, ExpressionId = ExpressionId, CreatedParameter = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.CreatedParameter.Get();
        }
    }
}
