using System.Collections.Generic;

using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class PrincipalStrainFailureModel
    /// </summary>
    public class PrincipalStrainFailureModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrincipalStrainFailureModel"/> class.
        /// </summary>
        public PrincipalStrainFailureModel()
            : base("Principal Strain Failure")
        {
            _parameterMap = new Dictionary<string, string>();
            _parameterMap.Add("Maximum Principal Strain", "Principal Tensile Failure Strain");
            _parameterMap.Add("Maximum Shear Strain", "Max. Princ. Strain Difference");
        }
    }
}
