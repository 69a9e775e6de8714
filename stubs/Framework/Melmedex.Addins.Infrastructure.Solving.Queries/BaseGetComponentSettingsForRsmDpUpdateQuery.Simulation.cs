// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Solving.Queries
{
    public abstract partial class BaseGetComponentSettingsForRsmDpUpdateQuery
    {
        /// <summary>The container's settings entity of the given type.</summary>
        public static DataReference GetComponentSettingsForRsmDpUpdateDataReference(IQueryContext context, DataContainerReference container, string entityType)
        {
            return context.Project.GetDataReferencesByType(container, entityType).FirstOrDefault();
        }
    }
}
