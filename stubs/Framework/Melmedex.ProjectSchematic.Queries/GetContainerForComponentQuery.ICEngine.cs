// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetContainerForComponentQuery
    {
        public static DataContainerReference InvokeAndWait(DataReference Component)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, Component);
        }
    }
}
