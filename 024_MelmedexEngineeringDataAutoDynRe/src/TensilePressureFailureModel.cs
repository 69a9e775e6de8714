using System.Collections.Generic;

using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class TensilePressureFailureModel
    /// </summary>
    public class TensilePressureFailureModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TensilePressureFailureModel"/> class.
        /// </summary>
        public TensilePressureFailureModel()
            : base("Tensile Pressure Failure")
        {
            // Reads the library's maximum tensile pressure from the exporter's "Hydro Tensile
            // Limit".
            _parameterMap = new Dictionary<string, string>();
            _parameterMap.Add("Maximum Tensile Pressure", "Hydro Tensile Limit");
        }
    }
}
