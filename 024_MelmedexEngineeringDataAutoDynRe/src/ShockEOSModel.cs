/*
 * Reads a shock equation of state. The constructor maps four library names to export labels.
 * FillData uses "Parameter C2" to pick the definition method: zero gives "Linear", anything else
 * "Bilinear". It then selects the data with that method and passes it to the inherited
 * FillData(mpData, eqnNode).
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Melmedex.EngineeringData.AUTODYNUtils;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class ShockEOSModel
    /// </summary>
    public class ShockEOSModel : AUTODYNModel
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ShockEOSModel"/> class.
        /// </summary>
        public ShockEOSModel()
            : base("Shock EOS")
        {
            // "Quadratic Parameter Q1" maps to the export's "Parameter Quadratic S2". The other
            // labels differ only in case and punctuation.
            _parameterMap = new Dictionary<string, string>();
            _parameterMap.Add("Relative Volume VE/V0", "Relative volume, VE/V0");
            _parameterMap.Add("Relative Volume VB/V0", "Relative volume, VB/V0");
            _parameterMap.Add("Quadratic Parameter Q1", "Parameter Quadratic S2");
            _parameterMap.Add("Gruneisen Coefficient", "Gruneisen coefficient");
        }

        /// <summary>
        /// Fills the data.
        /// </summary>
        /// <param name="eqnNode">The EQN node.</param>
        /// <returns><c>true</c> if [success] [the specified EQN node]; otherwise, <c>false</c>.</returns>
        public override bool FillData(XmlNode eqnNode)
        {
            string definitionMethod = "Bilinear";
            Utils.AutoDynProperty adProp = Utils.GetAutoDynPropertyData(eqnNode, "Parameter C2");
            // Parsing uses the invariant culture. Missing or non-numeric Data makes Parse throw
            // instead of returning false.
            double dVal = double.Parse(adProp.Data, System.Globalization.CultureInfo.InvariantCulture);
            string units = adProp.Units;
            // For example, "0" or "0.0" gives Linear, while "1.5" or "-0.2" keeps Bilinear.
            if (dVal.Equals(0))
            {
                definitionMethod = "Linear";
            }
            this.Property.DefinitionMethod = definitionMethod;

            // The definition method set above decides which data the qualifier lookup returns. No
            // match returns false.
            IMaterialPropertyData mpData = this.Property.MaterialPropertyDatas.GetByQualifier(this.Property.TypeName, this.Property.QualifierColl, true, true) as IMaterialPropertyData;
            if (mpData == null)
            {
                return false;
            }
            // The result depends entirely on the inherited fill of the selected data.
            return FillData(mpData, eqnNode);
        }

    }
}
