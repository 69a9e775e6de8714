/*
 * Builds the single layout for the welcome screen: the private constructor creates one component
 * list named "Buttons" that fills its parent, and wraps it in a layout named after LayoutName.
 * Every caller gets the same object through Instance.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Component = Melmedex.ACT.Core.XmlDataModel.UI.Component;

namespace Melmedex.DesignXplorer.RomViewer.UI.Layout
{
    /// <summary>
    /// Layout for the welcome screen.
    /// </summary>
    public sealed class WelcomeScreenLayout : LayoutDefinition
    {
        /// <summary>
        /// Created once when the class is first used, so all callers share this one object.
        /// </summary>
        private static readonly WelcomeScreenLayout instance = new WelcomeScreenLayout();

        public static WelcomeScreenLayout Instance
        {
            get { return instance; }
        }

        private const string LayoutName = @"WelcomeScreen@ROMViewer";

        private readonly Component _buttonsComponent;

        private WelcomeScreenLayout() : base()
        {
            // Takes 100 percent of the parent's width and height with no attachments or offsets.
            // WelcomeScreenController looks this component up by the name "Buttons", so the two
            // names must match.
            _buttonsComponent = new Component
            {
                Name = "Buttons",
                TopAttachment = "",
                TopOffset = 0,
                BottomAttachment = "",
                BottomOffset = 0,
                LeftAttachment = "",
                LeftOffset = 0,
                RightAttachment = "",
                RightOffset = 0,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "componentListComponent"
            };

            Extension = null;

            Layout = new global::Melmedex.ACT.Core.XmlDataModel.UI.Layout()
            {
                Name = LayoutName,
                Components = new List<Component>() { _buttonsComponent }
            };
        }
    }
}
