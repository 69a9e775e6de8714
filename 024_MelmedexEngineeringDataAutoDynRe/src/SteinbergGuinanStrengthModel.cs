/*
 * Sets up the Steinberg Guinan strength model. The constructor fills _parameterMap with library
 * parameter names paired to shorter export labels, e.g. "Melting Temperature Tmelt" to "Melting
 * Temperature". Filling is left to the inherited AUTODYNModel behaviour.
 */
using System.Collections.Generic;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class SteinbergGuinanStrengthModel
    /// </summary>
    public class SteinbergGuinanStrengthModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SteinbergGuinanStrengthModel"/> class.
        /// </summary>
        public SteinbergGuinanStrengthModel() :
            base("Steinberg Guinan Strength")
        {
            // The left-hand names add symbol suffixes such as "Y", "Ymax" or "G'P" that the export
            // labels lack.
            _parameterMap = new Dictionary<string, string>();
            _parameterMap.Add("Initial Yield Stress Y", "Yield Stress");
            _parameterMap.Add("Maximum Yield Stress Ymax", "Maximum Yield Stress");
            _parameterMap.Add("Hardening Constant B", "Hardening Constant");
            _parameterMap.Add("Hardening Exponent n", "Hardening Exponent");
            _parameterMap.Add("Strain Rate Constant C", "Strain Rate Constant");
            _parameterMap.Add("Derivative dG/dP G'P", "Derivative dG/dP");
            _parameterMap.Add("Derivative dG/dT G'T", "Derivative dG/dT");
            _parameterMap.Add("Derivative dY/dP Y'P", "Derivative dY/dP");
            _parameterMap.Add("Melting Temperature Tmelt", "Melting Temperature");
        }
    }
}
