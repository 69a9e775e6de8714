/*
 * Declares the main IDE window layout as a vertical stack: a start-page header, a row of actions
 * split into left and right lists, a breadcrumb path, and the tabbed editor area filling the rest.
 */
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.AppBuilder.Panels.Layouts
{
    internal class IDEGeneralLayout : Layout
    {
        /// <summary>
        /// The header, both action lists and the path row all use HeightValue 5 bounded by
        /// MinHeight 32 and MaxHeight 56; only editorManager takes a fixed 100.
        /// </summary>
        [UILayoutComponent(
            Name = "header",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 100,
            HeightType = ComponentLengthType.Percentage,
            HeightValue = 5,
            MinHeight = 32,
            MaxHeight = 56,
            BottomAttachment = "actionsLeft"
        )]
        public StartPageHeaderComponentRenderer Header { get; set; }

        /// <summary>
        /// ActionsLeft and actionsRight split the row 70 to 30, attached to each other and both
        /// placed between header and path.
        /// </summary>
        [UILayoutComponent(
            Name = "actionsLeft",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 70,
            HeightType = ComponentLengthType.Percentage,
            HeightValue = 5,
            MinHeight = 32,
            MaxHeight = 56,
            BottomAttachment = "path",
            TopAttachment = "header",
            RightAttachment = "actionsRight"
        )]
        public ComponentListComponentRenderer ActionsLeft { get; set; }

        [UILayoutComponent(
            Name = "actionsRight",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 30,
            HeightType = ComponentLengthType.Percentage,
            HeightValue = 5,
            MinHeight = 32,
            MaxHeight = 56,
            BottomAttachment = "path",
            TopAttachment = "header",
            LeftAttachment = "actionsLeft"
        )]
        public ComponentListComponentRenderer ActionsRight { get; set; }

        /// <summary>
        /// The breadcrumb's Name is path, and actionsLeft, actionsRight and editorManager all use
        /// that value to attach to it.
        /// </summary>
        [UILayoutComponent(
            Name = "path",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 100,
            HeightType = ComponentLengthType.Percentage,
            HeightValue = 5,
            MinHeight = 32,
            MaxHeight = 56,
            TopAttachment = "actionsLeft",
            BottomAttachment = "editorManager"
        )]
        public IDEBreadCrumb BreadCrumb { get; set; }

        [UILayoutComponent(
            Name = "editorManager",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 100,
            HeightType = ComponentLengthType.Fixed,
            HeightValue = 100,
            TopAttachment = "path"
        )]
        public TabsComponent MainView { get; set; }
    }
}
