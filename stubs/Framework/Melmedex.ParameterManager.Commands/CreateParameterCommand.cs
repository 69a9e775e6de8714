// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Exposes a property of an entity as an input or output parameter.</summary>
    [Command("CreateParameter", Namespace = "Parameters")]
    public partial class CreateParameterCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public string PropertyName;

        /// <summary>The input's first value; none keeps the property's value.</summary>
        [Parameter(IsOptional = true)]
        public string Expression;

        [Parameter(IsOptional = true)]
        public bool IsOutput;

        [Parameter(IsOptional = true)]
        public string Unit;

        [Parameter(IsOptional = true)]
        public string Description;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> CreatedParameter;

        public void Execute(IFullContext context)
        {
            ParameterEntity parameter = new ParameterEntity(Description ?? PropertyName, Entity, PropertyName, IsOutput, ParameterEntity.Parameters(context.Project));
            parameter.DisplayText = Description;
            if (Expression != null) ParameterValues.Set(context.Project, parameter, Expression);
            Output.SetIfNotNull(CreatedParameter, parameter.GetDataReference());
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, string PropertyName, string Expression, bool IsOutput, string Unit, string Description)
        {
            CreateParameterCommand command = new CreateParameterCommand { Entity = Entity, PropertyName = PropertyName, Expression = Expression, IsOutput = IsOutput, Unit = Unit, Description = Description, CreatedParameter = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.CreatedParameter.Get();
        }
    }
}
