// Stand-in of the host framework (see README): written from the EngineeringData chart generators.
namespace Melmedex.Core.Units
{
    public static partial class UnitsManager
    {
        /// <summary>Converts between two units of the same quantity, whichever quantity that is.</summary>
        public static double ConvertUnit(double value, string fromUnit, string toUnit)
        {
            return ConvertUnit(value, fromUnit, toUnit, global::System.Linq.Enumerable.FirstOrDefault(GetQuantityNamesForUnit(fromUnit)));
        }

        /// <summary>The unit system the user shows values in.</summary>
        public static string GetUserUnitSystem()
        {
            return UserUnitSystem;
        }

        public static string UserUnitSystem = "SI";
    }
}
