using System.Collections.Generic;

using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class PrincipalStressFailureModel
    /// </summary>
    public class PrincipalStressFailureModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrincipalStressFailureModel"/> class.
        /// </summary>
        public PrincipalStressFailureModel()
            : base("Principal Stress Failure")
        {
            _parameterMap = new Dictionary<string, string>();
            _parameterMap.Add("Maximum Tensile Stress", "Principal Tensile Failure Stress");
            _parameterMap.Add("Maximum Shear Stress", "Max. Princ. Stress Difference");
        }
    }
}
