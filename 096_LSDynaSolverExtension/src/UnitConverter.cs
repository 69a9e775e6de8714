/*
 * Converts a quantity's value into the user's unit system by finding which physical quantity its
 * unit measures.
 */
using System.Linq;
using Melmedex.Core.Units;

namespace LSDynaSolverExtension
{
    public static class UnitConverter
    {
        public static double ConvertToUserUnitSystem(Quantity quantity)
        {
            double result;

            if (quantity.Unit == "Dimensionless")
            {
                result = quantity.Value;
                return result;
            }

            // When the unit maps to several quantity names the last is used, except that
            // Acceleration wins whenever it is listed; a unit with no names returns its raw value
            // unconverted.
            var listquantityName = UnitsManager.GetQuantityNamesForUnit(quantity.Unit);

            if (listquantityName.Any())
            {
                string constantUnitAngularvelocity = listquantityName.Last();
                if (listquantityName.ToList().Contains("Acceleration"))
                {
                    constantUnitAngularvelocity = "Acceleration";
                }
                var newUnit = UnitsManager.GetUserUnitForQuantity(constantUnitAngularvelocity);
                result = quantity.GetConvertedValue(newUnit);
                return result;
            }
            else
            {
                result = quantity.Value;
                return result;
            }
        }

    } 
}
