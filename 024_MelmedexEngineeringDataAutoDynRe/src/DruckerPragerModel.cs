/*
 * Reads a Drucker-Prager strength node. The node's "Pressure hardening type" becomes the
 * property's definition method and picks which data entries get filled: a pressure and
 * yield-stress table for Piecewise, or two single values for Linear or Stassi. The first failed
 * fill returns false.
 */
using System;
using System.Xml;

using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.AUTODYNUtils;

namespace Melmedex.EngineeringData.AutoDynReader
{
	public class DruckerPragerModel : AUTODYNModel
	{
		public DruckerPragerModel()
			: base("Drucker-Prager Strength")
		{
		}

        public override bool FillData(XmlNode eqnNode)
        {
            if (eqnNode == null)
                return false;

            // get method data
            Utils.AutoDynProperty prop = Melmedex.EngineeringData.AUTODYNUtils.Utils.GetAutoDynPropertyData(eqnNode, "Pressure hardening type");

            // This is set before the loop, so the property keeps the chosen method even if a later
            // fill fails.
            Property.DefinitionMethod = prop.Data;

            // use method data to extract correct tabular or single data
            foreach (IMaterialPropertyData propData in Property.MaterialPropertyDatas)
            {
                // The entry's method and the node's method must both name the same type, so only
                // entries of the chosen type are filled.
                if (propData.DefinitionMethod.Equals("Piecewise") && prop.Data.Equals("Piecewise"))
                {
                    if (!FillTabularData(propData, eqnNode, "Pressure P", "Yield Stress Y", "Pressure #", "Yield Stress #"))
                        return false;
                }
                else if (propData.DefinitionMethod.Equals("Linear") && prop.Data.Equals("Linear"))
                {
                    // Linear fills two values into the same data entry, and if the first fails the
                    // second is not attempted.
                    if (!FillSingleData(propData, eqnNode, "Yield Stress", "Yield Stress (zero pressure)"))
                        return false;

                    if (!FillSingleData(propData, eqnNode, "Slope", "Slope (degrees)"))
                        return false;
                }
                else if (propData.DefinitionMethod.Equals("Stassi") && prop.Data.Equals("Stassi"))
                {
                    if (!FillSingleData(propData, eqnNode, "Yield Stress Uniaxial Tension Y0", "Yield Stress in uniaxial strain - tens."))
                        return false;

                    if (!FillSingleData(propData, eqnNode, "Yield Stress Uniaxial Compression", "Yield Stress in uniaxial strain - comp."))
                        return false;
                }
            }

            // This also returns true when no entry matched the hardening type.
            return true;
        }
	}
}
