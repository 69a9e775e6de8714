/*
 * Declares a wizard editor layout with a control row over two side-by-side panels. From left to
 * right, the row holds the help button, tools, a scroll-left button, the step list and a
 * scroll-right button. Each is chained to its neighbours by Left/RightAttachment and attached at
 * the bottom to properties. Below the row, properties and callbacks each take WidthValue 50 and
 * attach to each other, and both hang from steps.
 */
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.AppBuilder.Panels.Layouts
{
    internal class EditorWizardLayout : Layout
    {
        /// <summary>
        /// helpButton is the leftmost item in the row and sets no height value or bounds, unlike
        /// the other four row components.
        /// </summary>
        [UILayoutComponent(
            Name = "helpButton",
            WidthType = ComponentLengthType.Percentage,
            HeightType = ComponentLengthType.Percentage,
            RightAttachment = "tools"
        )]
        public ButtonComponentRenderer HelpButton { get; set; }

        /// <summary>
        /// Steps, both scroll buttons and tools all repeat HeightValue 8 with MinHeight 40 and
        /// MaxHeight 88.
        /// </summary>
        [UILayoutComponent(
            Name = "steps",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 100,
            HeightType = ComponentLengthType.Percentage,
            HeightValue = 8,
            MinHeight = 40,
            MaxHeight = 88,
            BottomAttachment = "properties",
            LeftAttachment = "scrollLeft",
            RightAttachment = "scrollRight"
        )]
        public ComponentListComponentRenderer Steps { get; set; }

        /// <summary>
        /// The two scroll buttons bracket steps directly, each with an offset of 10 on both sides.
        /// </summary>
        [UILayoutComponent(
            Name = "scrollLeft",
            WidthType = ComponentLengthType.FitToContent,
            WidthValue = 15,
            HeightType = ComponentLengthType.Percentage,
            HeightValue = 8,
            MinHeight = 40,
            MaxHeight = 88,
            BottomAttachment = "properties",
            LeftAttachment = "tools",
            RightAttachment = "steps",
            LeftOffset = 10,
            RightOffset = 10
        )]
        public ScrollButtonComponentRenderer ScrollLeft { get; set; }

        [UILayoutComponent(
            Name = "scrollRight",
            WidthType = ComponentLengthType.FitToContent,
            WidthValue = 15,
            HeightType = ComponentLengthType.Percentage,
            HeightValue = 8,
            MinHeight = 40,
            MaxHeight = 88,
            BottomAttachment = "properties",
            LeftAttachment = "steps",
            LeftOffset = 10,
            RightOffset = 10
        )]
        public ScrollButtonComponentRenderer ScrollRight { get; set; }

        /// <summary>
        /// Tools takes its left edge from helpButton, with a LeftOffset of 10, and its right edge
        /// from scrollLeft.
        /// </summary>
        [UILayoutComponent(
            Name = "tools",
            WidthType = ComponentLengthType.FitToContent,
            WidthValue = 50,
            HeightType = ComponentLengthType.Percentage,
            HeightValue = 8,
            MinHeight = 40,
            MaxHeight = 88,
            LeftOffset = 10,
            RightAttachment = "scrollLeft",
            BottomAttachment = "properties",
            LeftAttachment = "helpButton"
        )]
        public ComponentListComponentRenderer Tools { get; set; }

        /// <summary>
        /// Properties and callbacks are both IDEEditorManagerPanel instances; at WidthValue 50
        /// each, together they match the 100 width of steps above.
        /// </summary>
        [UILayoutComponent(
            Name = "properties",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 50,
            HeightType = ComponentLengthType.Fixed,
            HeightValue = 100,
            TopAttachment = "steps",
            RightAttachment = "callbacks"
        )]
        public IDEEditorManagerPanel Properties { get; set; }

        [UILayoutComponent(
            Name = "callbacks",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 50,
            HeightType = ComponentLengthType.Fixed,
            HeightValue = 100,
            TopAttachment = "steps",
            LeftAttachment = "properties"
        )]
        public IDEEditorManagerPanel Callbacks { get; set; }
    }
}
