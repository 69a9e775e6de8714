// Stand-in of the host framework's units service (see README): the user unit system, written from its callers (096).
namespace Melmedex.Core.Units
{
    public static partial class UnitsManager
    {
        /// <summary>Makes the named unit system the one the user shows values in.</summary>
        public static void SetUserUnitSystem(string unitSystem)
        {
            UserUnitSystem = unitSystem;
        }

        /// <summary>The unit the user's unit system gives the quantity; a solver system (DS_SOLV_X) falls back on X.</summary>
        public static string GetUserUnitForQuantity(string quantityName)
        {
            string system = UserUnitSystem ?? string.Empty;
            if (!_systems.ContainsKey(system) && system.StartsWith("DS_SOLV_"))
                system = system.Substring("DS_SOLV_".Length);
            return GetQuantityUnitForUnitSystem(system, quantityName);
        }

        /// <summary>A value in the given unit converted to the user's unit of the quantity.</summary>
        public static double ConvertToUserUnit(double value, string unit, string quantityName)
        {
            return ConvertUnit(value, unit, GetUserUnitForQuantity(quantityName), quantityName);
        }
    }
}
