// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetSystemForComponentQuery
    {
        public static DataReference InvokeAndWait(DataReference Component)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, Component);
        }
    }
}
