// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Gives the entity of the same name in a duplicated container a copy of one parameter.</summary>
    [Command("DuplicateParameterForNewContainer", Namespace = "Parameters")]
    public partial class DuplicateParameterForNewContainerCommand : ICommand
    {
        [Parameter]
        public DataReference Parameter;

        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> CreatedParameter;

        public void Execute(IFullContext context)
        {
            DataObjectContainer parameters = ParameterEntity.Parameters(context.Project);
            ParameterEntity source = context.Project.Bind<ParameterEntity>(Parameter);
            DataReference target = context.Project.GetAllDataReferences(Container).FirstOrDefault(r => r.Name == source.Entity.Name);
            if (target == null)
                return;
            var copy = new ParameterEntity(source.Description, target, source.Property, source.IsOutput, parameters)
            {
                Value = source.IsOutput ? null : source.Value,
                ExpressionType = source.ExpressionType,
                QuantityName = source.QuantityName
            };
            Output.SetIfNotNull(CreatedParameter, copy.GetDataReference());
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Parameter, DataContainerReference Container)
        {
            var command = new DuplicateParameterForNewContainerCommand { Parameter = Parameter, Container = Container, CreatedParameter = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.CreatedParameter.Get();
        }
    }
}
