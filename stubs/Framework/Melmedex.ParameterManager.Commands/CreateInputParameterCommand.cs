// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Exposes a property of an entity as an input parameter.</summary>
    [Command("CreateInputParameter", Namespace = "Parameters")]
    public partial class CreateInputParameterCommand : ICommand
    {
        [Parameter]
        public string Description;

        [Parameter]
        public DataReference Entity;

        [Parameter]
        public string Property;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> CreatedParameter;

        public void Execute(IFullContext context)
        {
            ParameterEntity parameter = new ParameterEntity(Description, Entity, Property, false, ParameterEntity.Parameters(context.Project));
            Output.SetIfNotNull(CreatedParameter, parameter.GetDataReference());
        }

        public static DataReference InvokeAndWait(IProtectedContext context, string Description, DataReference Entity, string Property)
        {
            CreateInputParameterCommand command = new CreateInputParameterCommand { Description = Description, Entity = Entity, Property = Property, CreatedParameter = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.CreatedParameter.Get();
        }
    }
}
