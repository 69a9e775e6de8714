// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>Every system of the schematic.</summary>
    public static partial class GetAllSystemsQuery
    {
        public static DataReferenceSet InvokeAndWait()
        {
            return InvokeAndWait(CurrentContext.AsQueryContext);
        }

        public static DataReferenceSet InvokeAndWait(IQueryContext context)
        {
            var set = new DataReferenceSet();
            set.AddRange(Schematic.StaticContainer(context.Project).GetDataObjectsByType<SystemEntity>().Select(s => s.GetDataReference()));
            return set;
        }
    }
}
