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

        [Parameter(IsOptional = true)]
        public bool IsOutput;

        [Parameter(IsOptional = true)]
        public bool IsReadOnly;

        [Parameter(IsOptional = true)]
        public string Expression;

        [Parameter(IsOptional = true)]
        public string DisplayText;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> CreatedParameter;

        public void Execute(IFullContext context)
        {
            ParameterEntity parameter = new ParameterEntity(DisplayText ?? PropertyName, Entity, PropertyName, IsOutput, ParameterEntity.Parameters(context.Project));
            Output.SetIfNotNull(CreatedParameter, parameter.GetDataReference());
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, string PropertyName, bool IsOutput, bool IsReadOnly, string Expression, string DisplayText)
        {
            var command = new CreateParameterCommand { Entity = Entity, PropertyName = PropertyName, IsOutput = IsOutput, IsReadOnly = IsReadOnly, Expression = Expression, DisplayText = DisplayText, CreatedParameter = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.CreatedParameter.Get();
        }
    }
}
