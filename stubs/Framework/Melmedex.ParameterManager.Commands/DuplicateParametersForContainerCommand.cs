// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Gives a duplicated container the parameters of its original: each is bound to the entity of the same name in the copy.</summary>
    public static partial class DuplicateParametersForContainerCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference original, DataContainerReference copy)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            foreach (ParameterEntity parameter in parameters.GetDataObjectsByType<ParameterEntity>().Where(p => p.Entity != null && Equals(p.Entity.Container, original)).ToList())
            {
                var entity = new DataReference(copy, parameter.Entity.Name, parameter.Entity.Type, parameter.Entity.BaseName);
                var duplicate = new ParameterEntity(parameter.Description, entity, parameter.Property, parameter.IsOutput, parameters);
                duplicate.Value = parameter.Value;
            }
        }
    }
}
