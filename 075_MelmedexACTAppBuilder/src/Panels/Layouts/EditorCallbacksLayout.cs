/*
 * Declares the editor-callbacks layout: a title and a help button on top, a properties select with
 * a reset button beside it below them, and tabs filling the rest. Each slot's UILayoutComponent
 * attribute gives its name and attaches it to other slots by those names, so renaming a slot means
 * updating every attachment that refers to it. Widths and heights are either fit-to-content or a
 * percentage, with offsets in pixels.
 */
namespace Melmedex.ACT.AppBuilder.Panels.Layouts
{
    using Melmedex.ACT.Core.UI;
    using Melmedex.ACT.Core.UI.HTMLRenderer;
    using Melmedex.ACT.Core.UI.UIPanels;
    using Melmedex.ACT.Core.XmlDataModel.UI;
    using Melmedex.ACT.Interfaces.UserInterface;

    class EditorCallbacksLayout : Layout
    {
        /// <summary>
        /// Panel title.
        /// </summary>
        [UILayoutComponent(
            Name             = "title",
            WidthType        = ComponentLengthType.FitToContent,
            HeightType       = ComponentLengthType.FitToContent,
            BottomAttachment = "select",
            RightAttachment  = "helpButton",
            TopOffset        = 10,
            BottomOffset     = 10,
            LeftOffset       = 25
            )]
        public HtmlComponentRenderer Title { get; set; }

        /// <summary>
        /// Help button.
        /// </summary>
        [UILayoutComponent(
            Name            = "helpButton",
            WidthType       = ComponentLengthType.FitToContent,
            HeightType      = ComponentLengthType.FitToContent,
            BottomAttachment = "select",
            LeftAttachment   = "title",
            TopOffset       = 10,
            LeftOffset      = 5
        )]
        public ButtonComponentRenderer HelpButton { get; set; }

        /// <summary>
        /// Select panel.
        /// </summary>
        [UILayoutComponent(
            Name             = "select",
            WidthType        = ComponentLengthType.Percentage, WidthValue  = 100f,
            HeightType       = ComponentLengthType.FitToContent,
            TopAttachment    = "title",
            BottomAttachment = "tabs",
            RightAttachment  = "resetButton",
            LeftOffset       = 35,
            BottomOffset     = 10
            )]
        public PropertiesComponentRenderer Select { get; set; }

        /// <summary>
        /// Reset editor button.
        /// </summary>
        [UILayoutComponent(
            Name             = "resetButton",
            WidthType        = ComponentLengthType.FitToContent,
            HeightType       = ComponentLengthType.FitToContent,
            TopAttachment    = "title",
            BottomAttachment = "tabs",
            LeftAttachment   = "select",
            RightOffset      = 25,
            BottomOffset     = 10
        )]
        public ButtonComponentRenderer ResetButton { get; set; }

        /// <summary>
        /// Options panel.
        /// </summary>
        [UILayoutComponent(
            Name             = "tabs",
            WidthType        = ComponentLengthType.Percentage, WidthValue  = 100f,
            HeightType       = ComponentLengthType.Percentage, HeightValue = 100f,
            TopAttachment    = "select"
            )]
        public TabsComponent Tabs { get; set; }
    }
}
