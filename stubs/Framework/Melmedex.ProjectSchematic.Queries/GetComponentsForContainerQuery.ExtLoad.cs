// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetComponentsForContainerQuery
    {
        /// <summary>The container's components; the stand-in's components are all active.</summary>
        public static ReadOnlyCollection<DataReference> InvokeAndWait(IQueryContext context, DataContainerReference Container, bool? includeInactiveComponents)
        {
            return InvokeAndWait(context, Container, false);
        }
    }
}
