/*
 * Reads a compaction (porous) equation of state from an export node. FillData walks every property
 * data of Property but acts only on those whose definition method is "Linear". It dispatches by
 * data name: a single value for solid density, a pressure/density table for the compaction path,
 * and a two-point density/soundspeed line for linear unloading. Any missing export value returns
 * false.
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
    /// Class PorousEOSModel
    /// </summary>
    public class PorousEOSModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PorousEOSModel"/> class.
        /// </summary>
        public PorousEOSModel()
            : base("Compaction EOS")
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

            // The using block disposes the enumerator on every return path.
            using (IEnumeratorCpp enumerator = Property.MaterialPropertyDatas.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    IMaterialPropertyData mpData = (IMaterialPropertyData)enumerator.Current;
                    // Data with any other definition method is skipped without error.
                    if (mpData.DefinitionMethod.Equals("Linear"))
                    {
                        if (mpData.Name.Equals("Solid Density"))
                        {
                            // "Solid Density" is filled from the export's "Reference density"
                            // label.
                            if (!base.FillSingleData(mpData, eqnNode, "Solid Density", "Reference density"))
                            {
                                return false;
                            }
                        }
                        //CompactionPath
                        else if (mpData.Name.Equals("Compaction Path"))
                        {
                            // Pressure and density come from the export's "Pressure #" and
                            // "Density #" labelled series.
                            if (!FillTabularData(mpData, eqnNode, "Pressure", "Density", "Pressure #", "Density #"))
                            {
                                return false;
                            }
                        }
                        //Lin Unloading
                        else if (mpData.Name.Equals("Linear Unloading"))
                        {
                            // Both variables must exist before anything is written. If either is
                            // missing, the data is left untouched.
                            IDataVariable varSoundspeed = mpData.Variables.GetByType("Soundspeed"),
                                varDensity = mpData.Variables.GetByType("Density");
                            if (varSoundspeed == null || varDensity == null)
                            {
                                return false;
                            }

                            // The unloading line is set up as two points. Point 0 pairs "Density
                            // #1" with "Porous Soundspeed", and point 1 pairs "Reference density"
                            // with "Solid Soundspeed". The density at each index is written before
                            // the soundspeed.
                            Utils.AutoDynProperty adPorousDN1 = Utils.GetAutoDynPropertyData(eqnNode, "Density #1");
                            if (adPorousDN1.Name == null)
                            {
                                return false;
                            }
                            // Parsing uses the invariant culture. Non-numeric text throws rather
                            // than returning false.
                            varDensity.SetDatum(0, double.Parse(adPorousDN1.Data, System.Globalization.CultureInfo.InvariantCulture), adPorousDN1.Units, false);
                            
                            Utils.AutoDynProperty adPorousDN2 = Utils.GetAutoDynPropertyData(eqnNode, "Reference density");
                            if (adPorousDN2.Name == null)
                            {
                                return false;
                            }
                            // If a later lookup fails, values already written at earlier indices
                            // stay in place.
                            varDensity.SetDatum(1, double.Parse(adPorousDN2.Data, System.Globalization.CultureInfo.InvariantCulture), adPorousDN2.Units, false);

                            Utils.AutoDynProperty adPorousSSPEEDN1 = Utils.GetAutoDynPropertyData(eqnNode, "Porous Soundspeed");
                            if (adPorousSSPEEDN1.Name == null)
                            {
                                return false;
                            }
                            // Soundspeed index 0 matches density index 0, the "Density #1" point.
                            varSoundspeed.SetDatum(0, double.Parse(adPorousSSPEEDN1.Data, System.Globalization.CultureInfo.InvariantCulture), adPorousSSPEEDN1.Units, false);
                        
                            Utils.AutoDynProperty adPorousSSPEEDN2 = Utils.GetAutoDynPropertyData(eqnNode, "Solid Soundspeed");
                            if (adPorousSSPEEDN2.Name == null)
                            {
                                return false;
                            }
                            // Index 1 pairs the solid soundspeed with the reference density
                            // written above.
                            varSoundspeed.SetDatum(1, double.Parse(adPorousSSPEEDN2.Data, System.Globalization.CultureInfo.InvariantCulture), adPorousSSPEEDN2.Units, false);

                        }

                    }

                }
                // Reached after every Linear data has been handled. Data not named in the branches
                // counts as success.
                return true;
            }
        }
    }
}
