/*
 * Reads a compaction equation-of-state node into the inherited Property. The node's "Unloading
 * method" value decides which of the property's data entries get filled. Any failed fill ends the
 * read with false.
 */
using System;
using System.Xml;

using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.AUTODYNUtils;

namespace Melmedex.EngineeringData.AutoDynReader
{
	public class CompactionEOSModel : AUTODYNModel
	{
		public CompactionEOSModel()
			: base("Compaction EOS")
		{
		}

        public override bool FillData(XmlNode eqnNode)
        {
            // A missing node gives false before any property data is touched.
            if (eqnNode == null)
                return false;

            // get unloading method (a DM defined in the XML)
            Utils.AutoDynProperty prop = Melmedex.EngineeringData.AUTODYNUtils.Utils.GetAutoDynPropertyData(eqnNode, "Unloading method");

            // use method data to get the Solid Density and the Unloading Mode
            foreach (IMaterialPropertyData propData in Property.MaterialPropertyDatas)
            {
                // Only data entries whose definition method equals the node's unloading method are
                // considered, and the rest stay untouched.
                if (prop.Data == propData.DefinitionMethod)
                {
                    if (propData.Name.Equals("Solid Density"))
                    {
                        if (!FillSingleData(propData, eqnNode, "Solid Density", "Reference density"))
                            return false;
                    }
                    else if (propData.Name.Equals("Compaction Path"))
                    {
                        if (!FillTabularData(propData, eqnNode, "Pressure", "Density", "Pressure #", "Density #"))
                            return false;
                    }
                    else if (propData.Name.Equals("Linear Unloading") && prop.Data.Equals("Linear"))
                    {
                        if (!FillTabularData(propData, eqnNode, "Density", "Soundspeed", "Density (Soundspeed) #", "Soundspeed #"))
                            return false;
                    }
                    else if (propData.Name.Equals("Non-Linear Unloading") && prop.Data.Equals("Non-Linear"))
                    {
                        if (!FillTabularData(propData, eqnNode, "Density", "Bulk Modulus", "Density (Bulk Modulus) #", "Bulk Modulus #"))
                            return false;
                    }
                }
            }
            // This also returns true when no data entry matched the unloading method.
            return true;
        }
	}
}
