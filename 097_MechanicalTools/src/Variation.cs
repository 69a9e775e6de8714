using Melmedex.Common.Interop.MelvirenMaterial;
using Melmedex.Core.Units;
using Melmedex.ACT.Mechanical;
using Melmedex.Common.Interop.WBUnitTypes;

using System.Collections.Generic;

namespace MechanicalTools
{
    /// <summary>
    /// <para>A variation.</para>
    /// </summary>
    public class Variation : IVariation
    {
        /// <summary>
        /// Holds the wrapped load-variation table; _factor scales only the dependent values.
        /// </summary>
        private ILoadVariation _value;
        private double _factor;
        private MechanicalExtensionAPI _main;

        /// <summary>
        /// <para>Initialize the object.</para>
        /// </summary>
        /// <param name="value">
        /// <para>The value to store.</para>
        /// </param>
        /// <param name="main">
        /// <para>The Mechanical API.</para>
        /// </param>
        /// <param name="factor">
        /// <para>The factor to apply to the variation.</para>
        /// </param>
        public Variation(ILoadVariation value, MechanicalExtensionAPI main, double factor)
        {
            _value = value;
            _factor = factor;
            _main = main;
        }

        /// <summary>
        /// <para>Initialize the object.</para>
        /// </summary>
        /// <param name="value">
        /// <para>The value to store.</para>
        /// </param>
        /// <param name="main">
        /// <para>The Mechanical API.</para>
        /// </param>
        public Variation(ILoadVariation value, MechanicalExtensionAPI main) : this(value, main, 1.0) {}

        /// <summary>
        /// <para>Gets the values.</para>
        /// </summary>
        /// <returns>
        /// <para>A dictionary containing the values.</para>
        /// </returns>
        public Dictionary<Quantity, Quantity> Values()
        {
            Dictionary<Quantity, Quantity> ret = new Dictionary<Quantity, Quantity>();
            // Values are always read in the millimetre-tonne consistent system, whatever the
            // model's current unit system is.
            WBUnitSystemType system = WBUnitSystemType.W_SI_MM_TON_MJ_s_UST;
            // Rows are indexed from 1 to NumData inclusive. When NumData is 0, the result is an
            // empty dictionary.
            for (int i = 1; i <= _value.NumData; ++i)
            {
                int indUnitCategory = _value.PrimaryIndependent.UnitCategory,
                    depUnitCategory = _value.Dependents[1].UnitCategory;
                double indval = _value.PrimaryIndependent.get_Value(i, (uint)system, true),
                       depval = _value.Dependents[1].get_Value(i, (uint)system, true) * _factor;
                string indunit = UnitsLayer.ConsistentUnitString(system,(WBUnitCategoryType)indUnitCategory),
                       depunit = UnitsLayer.ConsistentUnitString(system,(WBUnitCategoryType)depUnitCategory);
                Quantity indvalue = new Quantity(indval, indunit),
                         depvalue = new Quantity(depval, depunit);
                // The indexer assignment means a repeated independent quantity keeps only the last
                // row's dependent value.
                ret[indvalue] = depvalue;
            }
            return ret;
        }
        /// <summary>
        /// <para>The Independent variable name (for example Time).</para>
        /// </summary>
        public string IndependentName { 
            get
            {
                return _value.PrimaryIndependent.Name;
            }
        }

        /// <summary>
        /// <para>The Independent variable name (for example load value).</para>
        /// </summary>
        public string DependentName
        {
            get
            {
                // Uses the same first dependent column, index 1, that Values reads.
                return _value.Dependents[1].Name;
            }
        }
    }
}
