// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>The parameters that expose an entity property.</summary>
    public static partial class GetParametersForEntityPropertyQuery
    {
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference entity, string propertyName)
        {
            return new DataReferenceSet(ParameterEntity.Parameters(context.Project).GetDataObjectsByType<ParameterEntity>()
                .Where(p => entity.Equals(p.Entity) && p.Property == propertyName)
                .Select(p => p.GetDataReference()));
        }
    }

    /// <summary>The parameters defined on entities of a container.</summary>
    public static partial class GetAllParametersForContainerQuery
    {
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference container)
        {
            return GetParametersForContainerQuery.InvokeAndWait(context, container);
        }
    }
}
