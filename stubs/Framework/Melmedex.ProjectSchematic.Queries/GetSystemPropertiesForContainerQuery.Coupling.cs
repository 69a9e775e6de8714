// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetSystemPropertiesForContainerQuery
    {
        public static SystemPropertyDictionary InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<ReadOnlyCollection<SystemEnvironmentInformation>> Environment)
        {
            return InvokeAndWait(context, null, Container, Environment);
        }
    }
}
