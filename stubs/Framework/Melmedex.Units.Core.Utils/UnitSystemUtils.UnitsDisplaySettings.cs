// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Units.Core.Utils
{
    public static partial class UnitSystemUtils
    {
        /// <summary>
        /// How the project shows values: in the project's unit system ("DisplayValuesInProjectUnits") or as they were
        /// given. This host has no preference for it and shows values in the project's units.
        /// </summary>
        public static string GetUnitsDisplaySettings()
        {
            return "DisplayValuesInProjectUnits";
        }
    }
}
