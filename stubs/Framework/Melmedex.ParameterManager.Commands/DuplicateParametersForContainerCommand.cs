// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Gives the copy of a container the parameters of the original: each exposes the same-named entity of the copy.</summary>
    public static partial class DuplicateParametersForContainerCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference original, DataContainerReference copy)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            foreach (ParameterEntity p in parameters.GetDataObjectsByType<ParameterEntity>().Where(p => p.Entity != null && original.Equals(p.Entity.Container)).ToList())
            {
                var entity = new DataReference(copy, p.Entity.Name, p.Entity.Type, p.Entity.BaseName);
                new ParameterEntity(p.Description, entity, p.Property, p.IsOutput, parameters)
                {
                    Value = p.IsOutput ? null : p.Value,
                    ExpressionType = p.ExpressionType,
                    QuantityName = p.QuantityName
                };
            }
        }
    }
}
