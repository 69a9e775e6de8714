/*
 * Declares the tile's three named parts: the main button attached above the title, the title
 * placed 5 px below the main button, and the more button with no attachment, which
 * EntityTileComponent positions by offsets over the main button.
 */
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.AppBuilder.Panels
{
    internal class EntityTileLayout : Layout
    {
        [UILayoutComponent(Name = "mainButton", WidthType = ComponentLengthType.Fixed, HeightType = ComponentLengthType.Fixed, BottomAttachment = "title")]
        public ButtonComponentRenderer MainButton { get; set; }

        [UILayoutComponent(Name = "moreButton", WidthType = ComponentLengthType.Fixed, HeightType = ComponentLengthType.Fixed)]
        public ButtonComponentRenderer MoreButton { get; set; }

        [UILayoutComponent(Name = "title", WidthType = ComponentLengthType.Fixed, HeightType = ComponentLengthType.Fixed, TopAttachment = "mainButton", TopOffset = 5)]
        public HtmlComponentRenderer Title { get; set; }
    }
}
