/*
 * Declares a sort bar of three components whose attributes chain them together: a fixed 200-wide
 * properties component named sortBy, 10 to the left of the sortOrderASC button, which in turn sits
 * left of sortOrderDSC. The attribute Name strings are what the LeftAttachment and RightAttachment
 * values refer to.
 */
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core.XmlDataModel.UI;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    public class SortLayout : Layout
    {
        [UILayoutComponent(Name = "sortBy", WidthType = ComponentLengthType.Fixed, WidthValue = 200,
                 HeightType = ComponentLengthType.Percentage, RightAttachment = "sortOrderASC", RightOffset = 10)]
        public PropertiesComponentRenderer SortBy { get; set; }

        [UILayoutComponent(Name = "sortOrderASC", WidthType = ComponentLengthType.Percentage, HeightType = ComponentLengthType.Percentage,
            LeftAttachment = "sortBy", RightAttachment = "sortOrderDSC")]
        public ButtonComponentRenderer SortOrderASC { get; set; }

        [UILayoutComponent(Name = "sortOrderDSC", WidthType = ComponentLengthType.Percentage, HeightType = ComponentLengthType.Percentage,
            LeftAttachment = "sortOrderASC")]
        public ButtonComponentRenderer SortOrderDSC { get; set; }

    }

}
