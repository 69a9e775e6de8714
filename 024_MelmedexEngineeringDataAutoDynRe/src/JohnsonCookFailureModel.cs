/*
 * Sets up the Johnson Cook failure model. The constructor fills _parameterMap, pairing each
 * library parameter name with its export label, e.g. "Reference Strain Rate (/sec)" with "Ref.
 * Strain Rate (/s)". There is no FillData override here, so reading is left to the inherited
 * AUTODYNModel logic.
 */
using System.Collections.Generic;

using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.AUTODYNUtils;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class JohnsonCookFailureModel
    /// </summary>
    public class JohnsonCookFailureModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JohnsonCookFailureModel"/> class.
        /// </summary>
        public JohnsonCookFailureModel()
            : base("Johnson Cook Failure")
        {
            // Left-hand names differ from the export labels only by punctuation and unit text. The
            // pairs are kept character for character.
            _parameterMap = new Dictionary<string, string>();
            _parameterMap.Add("Damage Constant D1", "Damage Constant, D1");
            _parameterMap.Add("Damage Constant D2", "Damage Constant, D2");
            _parameterMap.Add("Damage Constant D3", "Damage Constant, D3");
            _parameterMap.Add("Damage Constant D4", "Damage Constant, D4");
            _parameterMap.Add("Damage Constant D5", "Damage Constant, D5");
            _parameterMap.Add("Melting Temperature", "Melting Temperature");
            _parameterMap.Add("Reference Strain Rate (/sec)", "Ref. Strain Rate (/s)");
        }
    }
}
