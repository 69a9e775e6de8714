/*
 * Declares an editor layout stacked top to bottom: a title with a help button beside it, a tools
 * row, then the properties area filling the rest. Components are placed by attaching to the Name
 * strings of other components, not to property names.
 */
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.AppBuilder.Panels.Layouts
{
    internal class EditorPropertiesLayout : Layout
    {
        /// <summary>
        /// Title and helpButton form the top row; both attach at the bottom to tools, and the
        /// title's right edge attaches to the button.
        /// </summary>
        [UILayoutComponent(
            Name = "title",
            WidthType = ComponentLengthType.Percentage,
            HeightType = ComponentLengthType.Percentage,
            BottomAttachment = "tools",
            RightAttachment = "helpButton",
            TopOffset = 10,
            BottomOffset = 5,
            LeftOffset = 25
        )]
        public HtmlComponentRenderer Title { get; set; }

        [UILayoutComponent(
            Name = "helpButton",
            WidthType = ComponentLengthType.Percentage,
            HeightType = ComponentLengthType.Percentage,
            LeftAttachment = "title",
            BottomAttachment = "tools",
            TopOffset = 10,
            LeftOffset = 5
        )]
        public ButtonComponentRenderer HelpButton { get; set; }

        [UILayoutComponent(
            Name = "tools",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 100,
            HeightType = ComponentLengthType.FitToContent,
            HeightValue = 74,
            TopAttachment = "title",
            BottomAttachment = "entities",
            LeftOffset = 25,
            BottomOffset = 5
        )]
        public ComponentListComponentRenderer Tools { get; set; }

        /// <summary>
        /// This component's Name is entities although the property is called Properties, and the
        /// tools row's BottomAttachment refers to it by that Name, so the two must change together.
        /// </summary>
        [UILayoutComponent(
            Name = "entities",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 100,
            HeightType = ComponentLengthType.Fixed,
            HeightValue = 100,
            TopAttachment = "tools"
        )]
        public PropertiesComponentRenderer Properties { get; set; }
    }
}
