// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetComponentQuery
    {
        public static DataReference InvokeAndWait(DataReference System, string Name)
        {
            return InvokeAndWait(CurrentContext.AsQueryContext, System, Name);
        }
    }
}
