/*
 * Reads the dimensions of a hat-shaped beam section as length quantities. Height is a single
 * value, while Width and Thickness gather several numbered entries of the wrapped section's
 * Input.Variables into arrays. All of them are labelled with the length unit of the mechanical
 * display system they are read in. Each getter reads afresh and returns a new array, so changing a
 * returned array leaves the section untouched.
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
    /// Adds only the type tag and three dimension getters. Storage of the wrapped section comes
    /// from BeamSection.
    /// </summary>
    public class HatShapedSection : BeamSection, IHatShapedSection, IAAPBeamSection
    {
        public HatShapedSection(IBeamSection wbsection) : base(wbsection)
        {

        }

        public BeamSectionTypeEnum SectionType
        {
            get { return BeamSectionTypeEnum.HatShaped; }
        }

        /// <summary>
        /// Height is variable 6, which sits between the width entries 2 to 5 and the thickness
        /// entries 7 to 11.
        /// </summary>
        public Quantity Height
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                object dataValue = _wbsection.Input.Variables[6].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false);
                return new Quantity(dataValue, unit);
            }
        }

        /// <summary>
        /// Five thicknesses from variables 7 to 11. Array position follows the variable number, so
        /// element 0 is variable 7 and element 4 is variable 11.
        /// </summary>
        public Quantity[] Thickness
        {
            get
            {
                string unit = UnitsLayer.ConsistentUnitString(WBUnitSystemType.UST_DISPLAY_MECHANICAL, WBUnitCategoryType.UCT_LENGTH);
                List<Quantity> thickness = new List<Quantity>()
                {
                    new Quantity(_wbsection.Input.Variables[7].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                    new Quantity(_wbsection.Input.Variables[8].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                    new Quantity(_wbsection.Input.Variables[9].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                    new Quantity(_wbsection.Input.Variables[10].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                    new Quantity(_wbsection.Input.Variables[11].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                };
                return thickness.ToArray();
            }
        }

        /// <summary>
        /// Four widths from variables 2 to 5, so Width[0] is variable 2 and Width[3] is variable 5.
        /// The unit string is fetched once and shared by every element.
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
                    new Quantity(_wbsection.Input.Variables[4].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                    new Quantity(_wbsection.Input.Variables[5].get_Value(1, WBUnitSystemType.UST_DISPLAY_MECHANICAL, false), unit),
                };
                return width.ToArray();
            }
        }
    }
}
