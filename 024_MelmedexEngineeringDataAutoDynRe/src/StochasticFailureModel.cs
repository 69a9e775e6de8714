using System.Collections.Generic;

using Melmedex.EngineeringData.AUTODYNUtils;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class StochasticFailureModel
    /// </summary>
    public class StochasticFailureModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StochasticFailureModel"/> class.
        /// </summary>
        public StochasticFailureModel()
            : base("Stochastic Failure")
        {
            // Keys are library variable names and values are exporter property names; the gamma
            // symbol is appended by code point to match the library name.
            _parameterMap = new Dictionary<string, string>();
            _parameterMap.Add("Stochastic Variance " + '\u03b3', "Stochastic variance (gamma)");
            _parameterMap.Add("Minimum Failure Fraction", "Minimum fail fraction");
        }
    }
}
