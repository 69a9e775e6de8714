/*
 * Stores values for a bilinear S-N curve and, when the owning property has an active "Derive from"
 * option, recomputes the related curve parameters at the same index. SetDatum writes through
 * SetDatumByPass and then calls DeriveSNCurveDatum. That method finds sibling variables in the
 * owner by type name, reads their data in SI units and writes the results back through
 * SetDatumByPass. Because SetDatumByPass goes to the base SetDatum and not this override, derived
 * writes do not start another derivation. One mode turns A, m, C and r into the transition point
 * Sq and Nq; the other turns Nq, Sq, m and r into A and C.
 */
using System;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Material
{
    [Serializable]
    public class MaterialSNCurveVariableClass : MaterialVariableClass, IDataVariable
    {
        public MaterialSNCurveVariableClass()
        {
        }

        public MaterialSNCurveVariableClass(IDataVariable anotherVariable)
            : base(anotherVariable)
        {
        }

        /// <summary>
        /// Derivation runs on every store, and it runs after the write so that the new value is
        /// among the sources read.
        /// </summary>
        public override void SetDatum(uint index, double value, string unit, bool sortedIndex)
        {
            this.SetDatumByPass(index, value, unit, sortedIndex);

            // A null owner gives a null option, so no derivation happens.
            String sDerive = this.Owner == null ? null : this.Owner.GetQualifierActiveOptionByName("Derive from");
            if (!String.IsNullOrEmpty(sDerive))
            {
                this.DeriveSNCurveDatum(index);
            }
        }
        /// <summary>
        /// Skips the store when the existing datum at this index already has an equal value
        /// (Util.DBL_Equal) and the same unit string.
        /// </summary>
        private void SetDatumByPass(uint index, double value, string unit, bool sortedIndex)
        {
            try
            {
                // The comparison is only tried for indexes already in DatumColl, so a new index
                // goes straight to the store.
                if (index < this.DatumColl.Count)
                {
                    IDatum oldDatum = GetDatum(index, sortedIndex);
                    if (oldDatum != null && Util.DBL_Equal(oldDatum.Value, value) && oldDatum.Unit == unit)
                    {
                        return;
                    }
                }
            }
            catch
            {
            }
            // Reached for new indexes, for changed values or units, and when reading the old datum
            // throws.
            base.SetDatum(index, value, unit, sortedIndex);
        }

        /// <summary>
        /// Derives the SN curve datum based on the selection.
        /// </summary>
        /// <param name="index">The index.</param>
        public void DeriveSNCurveDatum(uint index)
        {
            // A missing owner or a missing "Derive from" qualifier leaves every sibling unchanged.
            if (this.Owner == null)
            {
                return;
            }
            var em = this.Owner.GetQualifierByName("Derive from");
            if (em == null)
            {
                return;
            }
            // The scope from IsUnderlyingChange is disposed on every return path, including each
            // early return below.
            using (IsUnderlyingChange())
            {
                #region Check if the result variable is derived from other two variables
                // The qualification chooses the mode; when it matches neither string, nothing is
                // derived.
                if (em.Qualification == "Coefficients and Exponents")
                {
                    #region Step 1: Check the source variables
                    var varA = this.Owner.Variables.GetByType("First Fatigue Strength Coefficient, A");
                    if (varA == null)
                        return;
                    var datumA = varA.GetConvertedDatum(index, "SI");
                    // Any source equal to the sentinel in IsValueDatumDefault stops the
                    // derivation, and no target is written.
                    if (IsValueDatumDefault(datumA.Value))
                        return;
                    var varm = this.Owner.Variables.GetByType("First Fatigue Strength Exponent, m");
                    if (varm == null)
                        return;
                    var datumm = varm.GetConvertedDatum(index, "SI", true);
                    if (IsValueDatumDefault(datumm.Value))
                        return;
                    var varC = this.Owner.Variables.GetByType("Second Fatigue Strength Coefficient, C");
                    if (varC == null)
                        return;
                    var datumC = varC.GetConvertedDatum(index, "SI");
                    if (IsValueDatumDefault(datumC.Value))
                        return;
                    var varr = this.Owner.Variables.GetByType("Second Fatigue Strength Exponent, r");
                    if (varr == null)
                        return;
                    var datumr = varr.GetConvertedDatum(index, "SI", true);
                    if (IsValueDatumDefault(datumr.Value))
                        return;
                    #endregion

                    var varNq = this.Owner.Variables.GetByType("Number of Cycles at Transition Point, Nq");
                    if (varNq == null)
                        return;
                    // The reference data for Nq and Sq are used only for their units, so results
                    // are stored in the units those variables already use.
                    var refNq = varNq.GetDatum(index, false);
                    var varSq = this.Owner.Variables.GetByType("Stress Amplitude at Transition Point, Sq");
                    if (varSq == null)
                        return;
                    var refSq = varSq.GetDatum(index, false);

                    #region Step 2:
                    //    derive:
                    //  Sq=(A/C)^(1/(m-r))  (Unit about Pa)
                    //  Nq=A/Sq^m  (Unit about Cycles)
                    double val_Sq = System.Math.Pow((datumA.Value / datumC.Value), 1.0 / (datumm.Value - datumr.Value));
                    // Sq is built in Pa, the SI stress unit of the converted sources, and then
                    // converted to the unit of Sq's existing datum.
                    var cvtedSq = ((BaseDatumClass<double>)new DatumClass(val_Sq, "Pa")).GetConvertedDatum(refSq.Unit, (string)null);
                    (varSq as MaterialSNCurveVariableClass).SetDatumByPass(index, cvtedSq.Value, cvtedSq.Unit, false);
                    double val_Nq = datumA.Value / System.Math.Pow(val_Sq, datumm.Value);
                    // Nq has no unit (an empty string) before it is converted to the unit of Nq's
                    // existing datum.
                    var cvtedNq = ((BaseDatumClass<double>)new DatumClass(val_Nq, "")).GetConvertedDatum(refNq.Unit, (string)null);
                    (varNq as MaterialSNCurveVariableClass).SetDatumByPass(index, cvtedNq.Value, cvtedNq.Unit, false);
                    #endregion
                }
                if (em.Qualification == "Transition Point")
                {
                    #region Step 1: Check the source variables
                    var varm = this.Owner.Variables.GetByType("First Fatigue Strength Exponent, m");
                    if (varm == null)
                        return;
                    var datumm = varm.GetConvertedDatum(index, "SI", true);
                    if (IsValueDatumDefault(datumm.Value))
                        return;
                    var varr = this.Owner.Variables.GetByType("Second Fatigue Strength Exponent, r");
                    if (varr == null)
                        return;
                    var datumr = varr.GetConvertedDatum(index, "SI", true);
                    if (IsValueDatumDefault(datumr.Value))
                        return;
                    var varNq = this.Owner.Variables.GetByType("Number of Cycles at Transition Point, Nq");
                    if (varNq == null)
                        return;
                    var datumNq = varNq.GetConvertedDatum(index, "SI", true);
                    if (IsValueDatumDefault(datumNq.Value))
                        return;
                    var varSq = this.Owner.Variables.GetByType("Stress Amplitude at Transition Point, Sq");
                    if (varSq == null)
                        return;
                    var datumSq = varSq.GetConvertedDatum(index, "SI", true);
                    if (IsValueDatumDefault(datumSq.Value))
                        return;
                    #endregion
                    #region Step 2:
                    //    derive:
                    //  A=Nq*Sq^m
                    //  C=Nq*Sq^r
                    var varA = this.Owner.Variables.GetByType("First Fatigue Strength Coefficient, A");
                    if (varA == null)
                        return;
                    // A and C are read only for their units; their current values are not checked
                    // and are overwritten.
                    var datumA = varA.GetConvertedDatum(index, "SI");
                    var varC = this.Owner.Variables.GetByType("Second Fatigue Strength Coefficient, C");
                    if (varC == null)
                        return;
                    var datumC = varC.GetConvertedDatum(index, "SI");

                    // This inverts the first mode. With Nq=1e8, Sq=10, m=4 and r=2,
                    // A=1e8*10^4=1e12 and C=1e8*10^2=1e10.
                    double val_A = datumNq.Value * System.Math.Pow(datumSq.Value, datumm.Value);
                    var cvtedA = ((BaseDatumClass<double>)new DatumClass(val_A, "")).GetConvertedDatum(datumA.Unit, (string)null);
                    (varA as MaterialSNCurveVariableClass).SetDatumByPass(index, cvtedA.Value, cvtedA.Unit, false);
                    double val_C = datumNq.Value * System.Math.Pow(datumSq.Value, datumr.Value);
                    var cvtedC = ((BaseDatumClass<double>)new DatumClass(val_C, "")).GetConvertedDatum(datumC.Unit, (string)null);
                    (varC as MaterialSNCurveVariableClass).SetDatumByPass(index, cvtedC.Value, cvtedC.Unit, false);
                    #endregion
                }
                #endregion
            }
        }
        /// <summary>
        /// Returns true when the input equals this fixed constant under Util.DBL_Equal.
        /// </summary>
        private static bool IsValueDatumDefault(double input)
        {
            return Util.DBL_Equal(input, 7.888609052210118e-31);
        }
    }
}
