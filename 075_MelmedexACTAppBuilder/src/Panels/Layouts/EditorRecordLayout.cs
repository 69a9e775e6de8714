/*
 * Declares a layout with a start button row above a full-width entity list. The start button is
 * flanked by two renderers, l and r, attached to it on either side. All three sit on top of the
 * entities list through their BottomAttachment.
 */
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.AppBuilder.Panels.Layouts
{
    internal class EditorRecordLayout : Layout
    {
        /// <summary>
        /// WidthValue 60 here plus 20 for each of l and r totals 100, the same WidthValue the
        /// entities list uses below the row.
        /// </summary>
        [UILayoutComponent(
            Name = "startButton",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 60,
            HeightType = ComponentLengthType.Percentage,
            BottomAttachment = "entities",
            LeftAttachment = "l",
            RightAttachment = "r",
            TopOffset = 15,
            BottomOffset = 15
        )]
        public HtmlComponentRenderer StartButton { get; set; }

        /// <summary>
        /// l attaches on its right to startButton and r on its left, mirroring startButton's own
        /// LeftAttachment l and RightAttachment r.
        /// </summary>
        [UILayoutComponent(
            Name = "l",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 20,
            HeightType = ComponentLengthType.FitToContent,
            HeightValue = 0,
            BottomAttachment = "entities",
            RightAttachment = "startButton"
        )]
        public HtmlComponentRenderer L { get; set; }

        [UILayoutComponent(
            Name = "r",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 20,
            HeightType = ComponentLengthType.FitToContent,
            HeightValue = 0,
            BottomAttachment = "entities",
            LeftAttachment = "startButton"
        )]
        public HtmlComponentRenderer R { get; set; }

        /// <summary>
        /// Entities hangs from startButton only, taking the full WidthValue and HeightValue of 100.
        /// </summary>
        [UILayoutComponent(
            Name = "entities",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 100,
            HeightType = ComponentLengthType.Fixed,
            HeightValue = 100,
            TopAttachment = "startButton"
        )]
        public ComponentListComponentRenderer Entities { get; set; }
    }
}
