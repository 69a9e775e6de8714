#region using directives

using Melmedex.Core.Units;
using Melmedex.DesignXplorer.Utils;

#endregion

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Converts values between units.
    /// </summary>
    public class UnitConverterHelper : IUnitConverterHelper
    {
        #region IUnitConverterHelper

        /// <summary>
        /// An empty unit on either side returns the value unconverted, e.g. 5 with fromUnit ""
        /// stays 5.
        /// </summary>
        public double ConvertUnit(double value, string fromUnit, string toUnit, string quantityName)
        {
            // Return the same value if any unit is empty, corresponding to Classic
            if (string.IsNullOrEmpty(fromUnit) || string.IsNullOrEmpty(toUnit)) return value;

            return UnitsManager.ConvertUnit(value, fromUnit, toUnit, quantityName);
        }
        #endregion
    }
}
