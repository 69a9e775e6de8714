// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetComponentsForContainerQuery
    {
        /// <summary>The container's own components, shared ones left out.</summary>
        public static ReadOnlyCollection<DataReference> InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            return InvokeAndWait(context, Container, false);
        }
    }
}
