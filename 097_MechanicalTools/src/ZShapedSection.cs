/*
 * Reads the height, widths and thicknesses of a Z-shaped beam section from numbered entries of the
 * wrapped section's Input.Variables. It uses the same variable layout as the I-shaped section.
 * Every value is tagged with the length unit of the mechanical display system it is read in, and
 * arrays are rebuilt on each call.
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
    /// Defines the type tag and dimension getters. Storage of the wrapped section is inherited from
    /// BeamSection.
    /// </summary>
    public class ZShapedSection : BeamSection, IZShapedSection, IAAPBeamSection
    {
        public ZShapedSection(IBeamSection wbsection) : base(wbsection)
        {

        }

        public BeamSectionTypeEnum SectionType
        {
            get { return BeamSectionTypeEnum.ZShaped; }
        }

        /// <summary>
        /// Height is variable 4, after the two width entries and before the three thickness
        /// entries.
        /// </summary>
        public Quantity Height
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                object dataValue = _wbsection.Input.Variables[4].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }

        /// <summary>
        /// Three thicknesses from variables 5 to 7, so Thickness[0] is variable 5 and Thickness[2]
        /// is variable 7.
        /// </summary>
        public Quantity[] Thickness
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                List<Quantity> thickness = new List<Quantity>()
                {
                    new Quantity(_wbsection.Input.Variables[5].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                    new Quantity(_wbsection.Input.Variables[6].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                    new Quantity(_wbsection.Input.Variables[7].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                };
                return thickness.ToArray();
            }
        }

        /// <summary>
        /// Two widths from variables 2 and 3 in that order. The unit string is fetched once and
        /// shared by both elements.
        /// </summary>
        public Quantity[] Width
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                List<Quantity> width = new List<Quantity>()
                {
                    new Quantity(_wbsection.Input.Variables[2].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                    new Quantity(_wbsection.Input.Variables[3].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                };
                return width.ToArray();
            }
        }
    }
}
