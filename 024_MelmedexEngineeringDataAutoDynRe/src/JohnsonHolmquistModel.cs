/*
 * Reads a Johnson-Holmquist strength entry. The constructor builds _parameterMap for both model
 * variants. FillData reads "Model Type" to choose between a Segmented and a Continuous definition
 * method. For the JH2 variant it also adjusts one map label. It then sets the method on Property,
 * picks the property data matching that method and passes it to the inherited FillData(mpData,
 * eqnNode) with the prepared map.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.AUTODYNUtils;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class JohnsonHolmquistModel
    /// </summary>
    public class JohnsonHolmquistModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JohnsonHolmquistModel"/> class.
        /// </summary>
        public JohnsonHolmquistModel()
            : base("Johnson-Holmquist Strength")
        {
            _parameterMap = new Dictionary<string, string>();
            _parameterMap.Add("Hugoniot Elastic Limit HEL", "Hugoniot Elastic Limit");
            _parameterMap.Add("Fracture Strength Constant B", "Fractured Strength Constant B");
            _parameterMap.Add("Fracture Strength Exponent m", "Fractured Strength Exponent M");
            _parameterMap.Add("Maximum Fracture Strength Ratio SFMAX", "Max. Fracture Strength Ratio");
            _parameterMap.Add("Intact Strength Constant S1", "Intact Strength Constant, S1");
            _parameterMap.Add("Intact Strength Constant P1", "Intact Strength Constant, P1");
            _parameterMap.Add("Intact Strength Constant S2", "Intact Strength Constant, S2");
            _parameterMap.Add("Intact Strength Constant P2", "Intact Strength Constant, P2");
            _parameterMap.Add("Strain Rate Constant C", "Strain Rate Constant, C");
            _parameterMap.Add("Maximum Fracture Strength SFMAX", "Max. Fracture Strength, SFMAX");
            _parameterMap.Add("Failed Strength Constant " + '\u03B1', "Failed Strength Constant, ALPH");
            _parameterMap.Add("Damage Constant D1", "Damage Constant, D1");
            _parameterMap.Add("Damage Constant D2", "Damage Constant, D2");
            _parameterMap.Add("Bulking Constant B", "Bulking Constant, Beta");
            _parameterMap.Add("Hydrodynamic Tensile Limit T", "Hydro Tensile Limit");
            _parameterMap.Add("Damage Constant EFMAX D1", "Damage Constant, EFMAX");
            _parameterMap.Add("Damage Constant P3 D2", "Damage Constant, P3");
        }

        /// <summary>
        /// Fills the data.
        /// </summary>
        /// <param name="eqnNode">The EQN node.</param>
        /// <returns><c>true</c> if [success] [the specified EQN node]; otherwise, <c>false</c>.</returns>
        public override bool FillData(XmlNode eqnNode)
        {
            if (eqnNode == null)
            {
                return false;
            }
            // A null Name from GetAutoDynPropertyData is treated as the property being absent, and
            // the read stops with false.
            Utils.AutoDynProperty adProp = Utils.GetAutoDynPropertyData(eqnNode, "Model Type");
            if (adProp.Name == null)
            {
                return false;
            }
            // Only the exact text "Continuous (JH2)" selects Continuous. Any other Model Type
            // value, including a different case, keeps Segmented.
            string definitionMethod = "Segmented";
            if (adProp.Data.Equals("Continuous (JH2)"))
            {
                definitionMethod = "Continuous";
                
                // The label is changed on the _parameterMap field itself and never restored. The
                // change therefore carries over to any later FillData call on this instance.
                if (_parameterMap.ContainsKey("Strain Rate Constant C"))
                {
                    _parameterMap["Strain Rate Constant C"] = "Strain Rate Constant C";
                }
                
            }
            // Setting the definition method first makes the qualifier lookup below find the data
            // for the chosen variant.
            this.Property.DefinitionMethod = definitionMethod;

            // If no data matches, nothing is filled and the method still returns true.
            IMaterialPropertyData mpData = this.Property.MaterialPropertyDatas.GetByQualifier(this.Property.TypeName, this.Property.QualifierColl, true, true) as IMaterialPropertyData;
            if (mpData != null)
            {
                if (!FillData(mpData, eqnNode))
                {
                    return false;
                }
            }
            return true;
        }

    }
}
