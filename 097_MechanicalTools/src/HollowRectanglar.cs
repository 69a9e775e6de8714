/*
 * Reads the outer dimensions and wall thicknesses of a hollow rectangular beam section as length
 * quantities taken from numbered entries of the wrapped section's Input.Variables. Values and unit
 * strings are both requested in the mechanical display unit system, and each call reads afresh
 * from the section.
 */
namespace MechanicalTools
{
    using System.Collections.Generic;
    using System.Linq;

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
    /// Adds no state of its own. The wrapped section arrives through the constructor and is held by
    /// BeamSection.
    /// </summary>
    public class HollowRectanglar : BeamSection, IHollowRectanglar, IAAPBeamSection
    {
        public HollowRectanglar(IBeamSection wbsection) : base(wbsection)
        {

        }

        /// <summary>
        /// A fixed tag identifying this section kind to callers.
        /// </summary>
        public BeamSectionTypeEnum SectionType
        {
            get { return BeamSectionTypeEnum.HollowRectanglar; }
        }

        /// <summary>
        /// Height is variable 2 and Width is variable 1, the reverse of the order in which the two
        /// are declared here.
        /// </summary>
        public Quantity Height
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                object dataValue = _wbsection.Input.Variables[2].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }

        public Quantity Width
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                object dataValue = _wbsection.Input.Variables[1].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }

        /// <summary>
        /// Four thicknesses from variables 3 to 6 in that order, so Thickness[0] is variable 3 and
        /// Thickness[3] is variable 6. A new array is built on each read, with one unit string
        /// shared by all four.
        /// </summary>
        public Quantity[] Thickness
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                List<Quantity> thickness = new List<Quantity>()
                {
                    new Quantity(_wbsection.Input.Variables[3].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                    new Quantity(_wbsection.Input.Variables[4].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                    new Quantity(_wbsection.Input.Variables[5].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                    new Quantity(_wbsection.Input.Variables[6].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                };
                return thickness.ToArray();
            }
        }
    }

}
