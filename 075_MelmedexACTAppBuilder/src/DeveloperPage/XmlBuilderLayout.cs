/*
 * Declares the builder panel's layout through attributes on typed properties. A 250-wide tree sits
 * on the left, and the properties panel fills the rest above a row of callback buttons. The
 * component names here are the ones CoreDeveloperPagePanel relies on.
 */
using Melmedex.ACT.Core.UI;

using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.AppBuilder.DeveloperPage
{
    /// <summary>
    /// Layout for Builder xml components.
    /// </summary>
    class XmlBuilderLayout : Layout
    {
        [UILayoutComponent(Name = "TreePanel", RightAttachment = "PropertiesPanel",
            WidthType = ComponentLengthType.Fixed, WidthValue = 250,
            HeightType = ComponentLengthType.Percentage, HeightValue = 100)]
        public XmlDataModelTreePanel TreePanel { get; set; }

        /// <summary>
        /// The panel is anchored between the tree on its left and the button row below it, so it
        /// takes whatever space is left.
        /// </summary>
        [UILayoutComponent(Name = "PropertiesPanel", LeftAttachment = "TreePanel", BottomAttachment = "CallbackButtons",
            WidthType = ComponentLengthType.Percentage, WidthValue = 100,
            HeightType = ComponentLengthType.Percentage, HeightValue = 100)]
        public XmlDataModelAttributesPropertiesPanel PropertiesPanel { get; set; }

        /// <summary>
        /// The button row starts hidden; CoreDeveloperPagePanel shows it only while a callback tag
        /// is selected.
        /// </summary>
        [UILayoutComponent(Name = "CallbackButtons", TopAttachment = "PropertiesPanel", LeftAttachment = "TreePanel",
            WidthType = ComponentLengthType.Percentage, WidthValue = 100,
            HeightType = ComponentLengthType.FitToContent, TopOffset = 5, Visible = false)]
        public ButtonsComponentRenderer CallbackButtons { get; set; }

    }
}
