/*
 * Sets up the Johnson Cook strength model. The constructor only fills _parameterMap with
 * library-name to export-label pairs, and filling uses the inherited AUTODYNModel behaviour.
 * "Initial Yield Stress" maps to the export's "Yield Stress", and "Reference Strain Rate (/sec)"
 * to "Ref. Strain Rate (/s)".
 */
using System.Collections.Generic;

using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.AUTODYNUtils;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class JohnsonCookStrengthModel
    /// </summary>
    public class JohnsonCookStrengthModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JohnsonCookStrengthModel"/> class.
        /// </summary>
        public JohnsonCookStrengthModel()
            : base("Johnson Cook Strength")
        {
            // Most pairs use the same text on both sides. Only the yield stress and reference
            // strain rate entries are renamed.
            _parameterMap = new Dictionary<string, string>();
            _parameterMap.Add("Strain Rate Correction", "Strain Rate Correction");
            _parameterMap.Add("Initial Yield Stress", "Yield Stress");
            _parameterMap.Add("Hardening Constant", "Hardening Constant");
            _parameterMap.Add("Hardening Exponent", "Hardening Exponent");
            _parameterMap.Add("Strain Rate Constant", "Strain Rate Constant");
            _parameterMap.Add("Thermal Softening Exponent", "Thermal Softening Exponent");
            _parameterMap.Add("Melting Temperature", "Melting Temperature");
            _parameterMap.Add("Reference Strain Rate (/sec)", "Ref. Strain Rate (/s)");
        }
    }
}
