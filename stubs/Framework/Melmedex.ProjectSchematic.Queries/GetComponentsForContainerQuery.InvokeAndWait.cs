// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public partial class GetComponentsForContainerQuery
    {
        public static ReadOnlyCollection<DataReference> InvokeAndWait(DataContainerReference Container, bool IncludeShared)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, Container, IncludeShared);
        }

        public static ReadOnlyCollection<DataReference> InvokeAndWait(DataContainerReference Container, bool? includeInactiveComponents)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, Container, includeInactiveComponents);
        }

        public static ReadOnlyCollection<DataReference> InvokeAndWait(DataContainerReference Container)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, Container);
        }
    }
}
