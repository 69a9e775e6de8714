/*
 * Declares the editor layout: a content-high tools strip on top and an entities panel that fills
 * the rest below it, linked by their slot names.
 */
namespace Melmedex.ACT.AppBuilder.Panels.Layouts
{
    using Melmedex.ACT.Core.UI;
    using Melmedex.ACT.Core.UI.HTMLRenderer;
    using Melmedex.ACT.Core.XmlDataModel.UI;
    using Melmedex.ACT.Interfaces.UserInterface;

    class EditorLayoutLayout : Layout
    {
        /// <summary>
        /// Tools component list.
        /// </summary>
        [UILayoutComponent(
            Name             = "tools",
            WidthType        = ComponentLengthType.Percentage, WidthValue  = 100f,
            HeightType       = ComponentLengthType.FitToContent,
            BottomAttachment = "entities")]
        public ComponentListComponentRenderer Tools { get; set; }

        /// <summary>
        /// Entities panel.
        /// </summary>
        [UILayoutComponent(
            Name          = "entities",
            WidthType     = ComponentLengthType.Percentage, WidthValue  = 100f,
            HeightType    = ComponentLengthType.Percentage, HeightValue = 100f,
            TopAttachment = "tools")]
        public PanelComponentRenderer Entities { get; set; }
    }
}
