// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Units.Queries
{
    /// <summary>The project's own unit system, kept against the unit systems' container.</summary>
    public static partial class GetProjectUnitSystemQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context)
        {
            return ContainerUnitSystem.Of(context.Project, context.Project.GetStaticContainer("UnitSystems")).GetDataReference();
        }
    }
}
