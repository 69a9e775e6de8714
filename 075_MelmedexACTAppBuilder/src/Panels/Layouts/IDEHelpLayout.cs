/*
 * Declares a help panel layout: a title above a help body, with the body attached at its top to
 * the title.
 */
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.AppBuilder.Panels.Layouts
{
    internal class IDEHelpLayout : Layout
    {
        [UILayoutComponent(
            Name = "title",
            WidthType = ComponentLengthType.Percentage,
            HeightType = ComponentLengthType.Percentage,
            BottomAttachment = "help"
        )]
        public HtmlComponentRenderer Title { get; set; }

        /// <summary>
        /// The body has full WidthValue 100 and a FitToContent height carrying HeightValue 400.
        /// </summary>
        [UILayoutComponent(
            Name = "help",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 100,
            HeightType = ComponentLengthType.FitToContent,
            HeightValue = 400,
            TopAttachment = "title"
        )]
        public HtmlComponentRenderer Help { get; set; }
    }
}
