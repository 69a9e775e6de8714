// Stand-in of the host framework (see README): written from part 017's calls.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands
{
    public static class QueryContextUnits
    {
        /// <summary>A value of the entity as the user sees it, in the unit the entity keeps it in. This host shows values
        /// as they are kept (it converts to no unit system of the project's), so the value is the same.</summary>
        public static double ConvertUserValueToDataValue(this IQueryContext context, DataReference entity, double value)
        {
            return value;
        }
    }
}
