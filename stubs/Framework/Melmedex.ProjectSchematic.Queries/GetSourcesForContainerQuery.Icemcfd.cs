// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetSourcesForContainerQuery
    {
        /// <summary>Runs in the current context.</summary>
        public static SourceContainerDictionary InvokeAndWait(DataContainerReference Container) { return InvokeAndWait(CurrentContext.AsQueryContext, Container); }
    }
}
