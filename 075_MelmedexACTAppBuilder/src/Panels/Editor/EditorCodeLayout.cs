/*
 * Lays out the code editing panel as a fixed-height parameters area at the top and a code editor
 * filling the space below. Each component is attached to the other, so the code area starts where
 * the parameters end.
 */
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.AppBuilder.Panels.Editor
{
    internal class EditorCodeLayout : Layout
    {
        [UILayoutComponent(Name = "parameters",
              WidthType = Interfaces.UserInterface.ComponentLengthType.Percentage,
              WidthValue = 100,
              HeightType = Interfaces.UserInterface.ComponentLengthType.Fixed,
              BottomAttachment = "code",
              LeftOffset = 25,
              TopOffset = 10
        )]
        public HtmlComponentRenderer Parameters { get; set; }

        /// <summary>
        /// Height is 100 percent but the top is attached to "parameters", so the editor takes the
        /// remaining height below them.
        /// </summary>
        [UILayoutComponent(Name = "code",
              WidthType = Interfaces.UserInterface.ComponentLengthType.Percentage,
              WidthValue = 100,
              HeightType = Interfaces.UserInterface.ComponentLengthType.Percentage,
              HeightValue = 100,
              TopAttachment = "parameters"
        )]
        public EditorComponentRenderer Editor { get; set; }
    }
}
