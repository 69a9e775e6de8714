// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public partial class GetContainerForComponentQuery
    {
        public static DataContainerReference InvokeAndWait(DataReference Component)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, Component);
        }
    }
}
