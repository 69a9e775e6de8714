// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Gives the entities of a duplicated container the parameters of the same-named entities of the source.</summary>
    [Command("DuplicateParametersForContainer", Namespace = "Parameters")]
    public partial class DuplicateParametersForContainerCommand : ICommand
    {
        [Parameter]
        public DataContainerReference SourceContainer;

        [Parameter]
        public DataContainerReference TargetContainer;

        public void Execute(IFullContext context)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            foreach (ParameterEntity parameter in parameters.GetDataObjectsByType<ParameterEntity>().Where(p => p.Entity != null && SourceContainer.Equals(p.Entity.Container)).ToList())
            {
                var target = context.Project.GetAllDataReferences(TargetContainer).FirstOrDefault(r => r.Name == parameter.Entity.Name);
                if (target != null) new ParameterEntity(parameter.Description, target, parameter.Property, parameter.IsOutput, parameters);
            }
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SourceContainer, DataContainerReference TargetContainer)
        {
            context.InvokeAsync(new DuplicateParametersForContainerCommand { SourceContainer = SourceContainer, TargetContainer = TargetContainer }).Wait();
        }
    }
}
