/*
 * Reads the height, width and two thicknesses of an L-shaped beam section from numbered entries of
 * the wrapped section's Input.Variables. Each value is paired with the length unit of the
 * mechanical display system it is read in, and every call reads afresh.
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
    /// Adds a type tag and dimension getters on top of the section storage in BeamSection.
    /// </summary>
    public class LShapedSection : BeamSection, ILShapedSection, IAAPBeamSection
    {
        public LShapedSection(IBeamSection wbsection) : base(wbsection)
        {

        }

        public BeamSectionTypeEnum SectionType
        {
            get { return BeamSectionTypeEnum.LShaped; }
        }

        /// <summary>
        /// Height is variable 3, the entry after the width at variable 2.
        /// </summary>
        public Quantity Height
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                object dataValue = _wbsection.Input.Variables[3].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }

        /// <summary>
        /// Two thicknesses from variables 4 and 5, returned as a new array each time, with
        /// Thickness[0] from variable 4.
        /// </summary>
        public Quantity[] Thickness
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                List<Quantity> thickness = new List<Quantity>()
                {
                    new Quantity(_wbsection.Input.Variables[4].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                    new Quantity(_wbsection.Input.Variables[5].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                };
                return thickness.ToArray();
            }
        }

        public Quantity Width
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                object dataValue = _wbsection.Input.Variables[2].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }
    }
}
