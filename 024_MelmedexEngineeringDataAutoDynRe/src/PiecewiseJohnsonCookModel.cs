using System.Xml;
using Melviren.ComponentSystem;

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class PiecewiseJohnsonCookModel
    /// </summary>
    public class PiecewiseJohnsonCookModel : AUTODYNModel
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="PiecewiseJohnsonCookModel"/> class.
        /// </summary>
        public PiecewiseJohnsonCookModel()
            : base("Multilinear Isotropic Hardening") // Piecewise Linear Hardening Model
        {

        }

        /// <summary>
        /// Fills the data.
        /// </summary>
        /// <param name="eqnNode">The EQN node.</param>
        /// <returns><c>true</c> if [success] [the specified EQN node]; otherwise, <c>false</c>.</returns>
        public override bool FillData(XmlNode eqnNode)
        {
            // Unlike the other overrides there is no null check on eqnNode here; it is passed
            // straight to FillTabularData.
            IMaterialProperty plH = this.Property;
            using (IEnumeratorCpp enumerator = plH.MaterialPropertyDatas.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    IMaterialPropertyData mpData = (IMaterialPropertyData)enumerator.Current;
                    // Every data block is filled as a stress/plastic strain table; the first one
                    // that fails aborts the fill.
                    if (!base.FillTabularData(mpData, eqnNode, "Stress", "Plastic Strain", "Yield Stress #", "Eff. Plastic Strain #"))
                    {
                        return false;
                    }
                    else
                    {
                        IDataVariable varTEMP = mpData.Variables.GetByType("Temperature");
                        //Reference Temperature for Variation
                        if (varTEMP == null)
                        {
                            return false;
                        }
                        // Each table row needs a temperature entry, so one is written per stress
                        // datum. The stress variable must exist, or the call here throws.
                        uint size = (uint)mpData.Variables.GetByType("Stress").DatumColl.Count;
                        for (uint i = 1; i <= size; i++)
                        {
                            // Reference temperature is set to 0 in the variable's default units
                            // for every row.
                            varTEMP.SetDatum(i - 1, 0, varTEMP.DefaultUnits);
                        }
                    }
                }
                return true;
            }
        }
    }
}
