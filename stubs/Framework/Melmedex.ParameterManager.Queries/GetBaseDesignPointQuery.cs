// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Queries
{
    /// <summary>The base design point of the project (the only one here, "DP0").</summary>
    public static partial class GetBaseDesignPointQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context)
        {
            var points = (DataObjectContainer)context.Project.GetContainerObject(context.Project.GetStaticContainer("DesignPoints"), "design points");
            DataObject point = points.GetDataObject(new TypeNamePair("DesignPoint", "DP0")) ?? new DesignPoint("DP0", points);
            return point.GetDataReference();
        }
    }
}
