using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    /// <summary> Creates a shock EOS graph object for linear fit.</summary>
    [ImportGraphData("Shock EOS", "Linear", "")]
    public class ShockEOSGraphObjectLinear : ShockEOSGraphObject
    {
        /// <summary> Create an instance of the ShockEOSGraphObjectLinear class. </summary>
        public ShockEOSGraphObjectLinear()
        {
        }

        /// <summary>
        /// A linear fit has no second segment. Zeros keep useGammaZero false, and returning false
        /// lets plotting go on.
        /// </summary>
        protected override bool GetExtraVar(IVariableTable srcPropData, out double s2, out double c2)
        {
            s2 = 0.0;
            c2 = 0.0;
            return false;
        }
    }
}
