/*
 * Sets up the P-alpha equation of state. The constructor fills _parameterMap from library names to
 * export labels, e.g. "Solid Density" to "Reference density". Filling is left to the inherited
 * AUTODYNModel behaviour.
 */
using System.Collections.Generic;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class PAlphaModel
    /// </summary>
    public class PAlphaModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PAlphaModel"/> class.
        /// </summary>
        public PAlphaModel()
            : base("P-alpha EOS")
        {
            // The export labels are lower-case phrases and are kept exactly as written.
            _parameterMap = new Dictionary<string, string>();
            _parameterMap.Add("Solid Density", "Reference density");
            _parameterMap.Add("Porous Soundspeed", "Porous soundspeed");
            _parameterMap.Add("Initial Compaction Pressure Pe", "Initial compaction pressure");
            _parameterMap.Add("Solid Compaction Pressure Ps", "Solid compaction pressure");
            _parameterMap.Add("Compaction Exponent n", "Compaction exponent");
        }
    }
}
