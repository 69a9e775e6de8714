// Stand-in of the host framework (see README): written from part 017's calls.
using Melmedex.Core.Commands;
using Melmedex.Units.Core.Utils;

namespace Melmedex.Units.Queries
{
    /// <summary>How the project shows values (see UnitSystemUtils.GetUnitsDisplaySettings).</summary>
    public static class GetUnitsDisplaySettingsQuery
    {
        public static string InvokeAndWait(IQueryContext context)
        {
            return UnitSystemUtils.GetUnitsDisplaySettings();
        }
    }
}
