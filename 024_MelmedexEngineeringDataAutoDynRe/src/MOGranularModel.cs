/*
 * Fills an MO Granular model's tabular data from an export node. FillData walks every property
 * data of Property. It picks a branch by definition method, or by a type name containing the same
 * phrase. Pressure hardening, density hardening and variable shear modulus data are each passed to
 * FillTabularData with their variable types and "#"-suffixed export labels. Failure data needs no
 * values.
 */
using System;
using System.Xml;
using Melviren.ComponentSystem;

using Melmedex.EngineeringData.AUTODYNUtils;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class MOGranularModel
    /// </summary>
    public class MOGranularModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MOGranularModel"/> class.
        /// </summary>
        public MOGranularModel()
            : base("MO Granular")
        {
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
            // The using block disposes the enumerator on every exit, including the early false
            // returns.
            using (IEnumeratorCpp enumerator = Property.MaterialPropertyDatas.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // The branches are tested in order and the first match wins. Data matching
                    // none of them is skipped silently.
                    IMaterialPropertyData mpData = (IMaterialPropertyData)enumerator.Current;
                    //Pressure Hardening
                    if (mpData.DefinitionMethod.Equals("Pressure Hardening") || mpData.TypeName.Contains("Pressure Hardening"))
                    {
                        // Yield stress is tabulated against pressure here, and against density in
                        // the next branch.
                        if (!FillTabularData(mpData, eqnNode, "Pressure", "Yield Stress", "Pressure #", "Yield Stress #"))
                        {
                            return false;
                        }
                    }
                    //Density Hardening
                    else if (mpData.DefinitionMethod.Equals("Density Hardening") || mpData.TypeName.Contains("Density Hardening"))
                    {
                        if (!FillTabularData(mpData, eqnNode, "Density", "Yield Stress", "Density #", "Yield Stress #"))
                        {
                            return false;
                        }
                    }
                    //Variable Shear Modulus
                    else if(mpData.DefinitionMethod.Equals("Variable Shear Modulus") || mpData.TypeName.Contains("Variable Shear Modulus"))
                    {
                        // Shear modulus also uses density as its independent column.
                        if (!FillTabularData(mpData, eqnNode, "Density", "Shear Modulus", "Density #", "Shear Modulus #"))
                        {
                            return false;
                        }
                    }
                    //Failure
                    else if (mpData.DefinitionMethod.Equals("Failure") || mpData.TypeName.Contains("Failure"))
                    {
                        //Not Data, just check box
                    }
                }
                // True means every matched data was filled or needed nothing.
                return true;
            }
            
        }
    }
}
