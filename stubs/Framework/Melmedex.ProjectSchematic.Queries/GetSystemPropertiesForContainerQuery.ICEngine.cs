// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetSystemPropertiesForContainerQuery
    {
        public static SystemPropertyDictionary InvokeAndWait(DataContainerReference Container, Output<ReadOnlyCollection<SystemEnvironmentInformation>> Environment)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, Container, Environment);
        }

        public static SystemPropertyDictionary InvokeAndWait(DataContainerReference Container)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, Container, null);
        }
    }
}
