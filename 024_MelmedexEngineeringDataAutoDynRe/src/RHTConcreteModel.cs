/*
 * Sets up the RHT concrete strength model. The constructor only fills _parameterMap with library
 * names paired to export labels, and filling is inherited. Several export labels stop at 30
 * characters, e.g. "Intact Failure Surface Constan" and "Residual Shear Modulus Fractio". They are
 * stored exactly as written.
 */
using System.Collections.Generic;

using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class RHTConcreteModel
    /// </summary>
    public class RHTConcreteModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RHTConcreteModel"/> class.
        /// </summary>
        public RHTConcreteModel()
            : base("RHT Concrete Strength")
        {
            // The pairs are added one by one, so a duplicate key would make Dictionary.Add throw
            // when the model is constructed.
            _parameterMap = new Dictionary<string, string>();
            _parameterMap.Add("Compressive Strength fc", "Compressive Strength (fc)");
            _parameterMap.Add("Tensile Strength ft/fc", "Tensile Strength (ft/fc)");
            _parameterMap.Add("Shear Strength fs/fc", "Shear Strength (fs/fc)");
            _parameterMap.Add("Intact Failure Surface Constant A", "Intact Failure Surface Constan");
            _parameterMap.Add("Intact Failure Surface Exponent n", "Intact Failure Surface Expon");
            _parameterMap.Add("Tension/Compression Meridian Ratio Q2.0", "Tens./Comp. Meridian Ratio (Q)");
            _parameterMap.Add("Brittle to Ductile Transition BQ", "Brittle to Ductile Transition");
            // "Hardening Slope" maps to the export label "G (elas.)/(elas.-plas.)".
            _parameterMap.Add("Hardening Slope", "G (elas.)/(elas.-plas.)");
            _parameterMap.Add("Elastic Strength/ft", "Elastic Strength / ft");
            _parameterMap.Add("Elastic Strength/fc", "Elastic Strength / fc");
            _parameterMap.Add("Fracture Strength Constant B", "Fractured Strength Constant B");
            _parameterMap.Add("Fracture Strength Exponent m", "Fractured Strength Exponent M");
            string parName = "Compressive Strain Rate Exponent " + '\u03B1';
            _parameterMap.Add(parName, "Compressive Strain Rate Exp. A");
            parName = "Tensile Strain Rate Exponent " + '\u03B4';
            _parameterMap.Add(parName, "Tensile Strain Rate Exp. Delta");
            _parameterMap.Add("Maximum Fracture Strength Ratio SFMAX", "Max. Fracture Strength Ratio");
            _parameterMap.Add("Damage Constant D1", "Damage Constant, D1");
            _parameterMap.Add("Damage Constant D2", "Damage Constant, D2");
            _parameterMap.Add("Minimum Strain to Failure", "Minimum Strain to Failure");
            _parameterMap.Add("Residual Shear Modulus Fraction", "Residual Shear Modulus Fractio");
        }
    }
}
