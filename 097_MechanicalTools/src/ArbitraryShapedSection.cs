/*
 * Exposes the stored properties of an arbitrary cross-section as quantities tagged with units.
 * Every getter follows the same recipe. It asks UnitsLayer for the unit string of one category in
 * the mechanical display unit system, reads one numbered entry of the wrapped section's
 * Input.Variables in that same system, and pairs the two in a new Quantity. Nothing is cached, so
 * each read goes back to the section held in the inherited _wbsection field and reflects its
 * current values.
 */
namespace MechanicalTools
{
    using Melmedex.ACT.Automation.Mechanical;
    using Melmedex.ACT.Mechanical;
    using Melmedex.ACT.Interfaces;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.ACT.Interfaces.Mechanical;
    using Melmedex.ACT.Automation.Mechanical;
    using Melmedex.ACT.Automation;
    using Melmedex.ACT.Interfaces.Mechanical;
    using Melmedex.ACT.Mechanical;
    using Melmedex.ACT.Core;
    using Melmedex.Common.Interop.MelvirenMaterial;
    using Melmedex.Common.Interop.MelvirenCoreObjects;
    using Melmedex.Common.Interop;
    using Melmedex.Common.Interop.DSObjectTypes;
    using Melmedex.Common.Interop.DSObjectsAuto;
    using Melmedex.Common.Interop.WBUnitTypes;
    using Melmedex.Core.Units;

    /// <summary>
    /// Holds the type tag and ten section properties. The _wbsection field and its setup come from
    /// BeamSection, and BeamMeshSection derives from this class to add mesh access.
    /// </summary>
    public class ArbitraryShapedSection : BeamSection, IArbitraryShapedSection, IAAPBeamSection
    {
        /// <summary>
        /// Hands the section straight to the base and keeps no extra state, so every property
        /// depends only on that section.
        /// </summary>
        public ArbitraryShapedSection(IBeamSection wbsection) : base(wbsection)
        {

        }

        /// <summary>
        /// A fixed tag that lets callers tell section kinds apart without type checks.
        /// BeamMeshSection hides it with its own value.
        /// </summary>
        public BeamSectionTypeEnum SectionType
        {
            get { return BeamSectionTypeEnum.ArbitraryShaped; }
        }


        /// <summary>
        /// Reads variable 1. The value and the unit string are both requested for
        /// UST_DISPLAY_MECHANICAL, so the number is labelled with the unit of the system it was
        /// read in.
        /// </summary>
        public Quantity Area
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_AREA);
                object dataValue = _wbsection.Input.Variables[1].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }

        /// <summary>
        /// The centroid coordinates come from variables 7 and 8, and the shear-centre coordinates
        /// from 9 and 10. All four use the length category.
        /// </summary>
        public Quantity CentroidAbscissa
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                object dataValue = _wbsection.Input.Variables[7].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }

        public Quantity CentroidOrdinate
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                object dataValue = _wbsection.Input.Variables[8].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }

        /// <summary>
        /// The three area-moment-of-inertia getters read variables 3, 2 and 4 in their order of
        /// declaration. The index does not follow the property order, so check the number before
        /// editing any of them.
        /// </summary>
        public Quantity MomentofInertiaOfArea23Axis
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_AREA_MOMENT_OF_INERTIA);
                object dataValue = _wbsection.Input.Variables[3].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }

        public Quantity MomentOfInertiaOfArea2ndAxis
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_AREA_MOMENT_OF_INERTIA);
                object dataValue = _wbsection.Input.Variables[2].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }

        public Quantity MomentOfInertiaOfArea3rdAxis
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_AREA_MOMENT_OF_INERTIA);
                object dataValue = _wbsection.Input.Variables[4].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }

        public Quantity ShearCenterAbscissa
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                object dataValue = _wbsection.Input.Variables[9].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }

        public Quantity ShearCenterOrdinate
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                object dataValue = _wbsection.Input.Variables[10].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }

        /// <summary>
        /// Variable 6 is labelled with the area-moment-of-inertia category, the same unit as the
        /// three inertia getters above.
        /// </summary>
        public Quantity Torsion
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_AREA_MOMENT_OF_INERTIA);
                object dataValue = _wbsection.Input.Variables[6].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }

        /// <summary>
        /// Variable 5 is the only entry here labelled with the torsional warping constant category.
        /// </summary>
        public Quantity Warping
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_TORSIONAL_WARPING_CONSTANT);
                object dataValue = _wbsection.Input.Variables[5].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }
    }
}
