/*
 * Sets up the polynomial equation of state. The constructor fills _parameterMap from library
 * parameter names to export labels. Filling uses the inherited AUTODYNModel behaviour, as there is
 * no override here.
 */
using System.Collections.Generic;

using Melmedex.EngineeringData.AUTODYNUtils;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class PolynomialEOSModel
    /// </summary>
    public class PolynomialEOSModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PolynomialEOSModel"/> class.
        /// </summary>
        public PolynomialEOSModel()
            : base("Polynomial EOS")
        {
            // Only A1 is renamed, to the export's "Bulk Modulus A1". A2 through T2 carry the same
            // text on both sides.
            _parameterMap = new Dictionary<string, string>();
            _parameterMap.Add("Parameter A1", "Bulk Modulus A1");
            _parameterMap.Add("Parameter A2", "Parameter A2");
            _parameterMap.Add("Parameter A3", "Parameter A3");
            _parameterMap.Add("Parameter B0", "Parameter B0");
            _parameterMap.Add("Parameter B1", "Parameter B1");
            _parameterMap.Add("Parameter T1", "Parameter T1");
            _parameterMap.Add("Parameter T2", "Parameter T2");
        }        
    }
}
