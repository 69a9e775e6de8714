// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Gives the entities of a duplicated container the parameters of the source's entities of the same name.</summary>
    [Command("DuplicateParametersForContainer", Namespace = "Parameters")]
    public partial class DuplicateParametersForContainerCommand : ICommand
    {
        [Parameter]
        public DataContainerReference SourceContainer;

        [Parameter]
        public DataContainerReference TargetContainer;

        public void Execute(IFullContext context)
        {
            DataObjectContainer parameters = ParameterEntity.Parameters(context.Project);
            foreach (ParameterEntity source in parameters.GetDataObjectsByType<ParameterEntity>().Where(p => p.Entity != null && SourceContainer.Equals(p.Entity.Container)).ToList())
            {
                DataReference target = context.Project.GetAllDataReferences(TargetContainer).FirstOrDefault(r => r.Name == source.Entity.Name);
                if (target != null)
                    new ParameterEntity(source.Description, target, source.Property, source.IsOutput, parameters)
                    {
                        Value = source.IsOutput ? null : source.Value,
                        ExpressionType = source.ExpressionType,
                        QuantityName = source.QuantityName
                    };
            }
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SourceContainer, DataContainerReference TargetContainer)
        {
            context.InvokeAsync(new DuplicateParametersForContainerCommand { SourceContainer = SourceContainer, TargetContainer = TargetContainer }).Wait();
        }
    }
}
