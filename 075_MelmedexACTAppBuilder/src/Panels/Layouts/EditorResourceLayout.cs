/*
 * Declares a resource editor layout. A tools row runs across the top, and below it sit an entity
 * tree, a splitter and a tab component from left to right. Each lower component attaches at its
 * top to tools. Neighbours attach to each other through the splitter.
 */
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.AppBuilder.Panels.Layouts
{
    internal class EditorResourceLayout : Layout
    {
        [UILayoutComponent(
            Name = "tools",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 100,
            HeightType = ComponentLengthType.Percentage,
            BottomAttachment = "entities"
        )]
        public ComponentListComponentRenderer Tools { get; set; }

        /// <summary>
        /// The tree has a percentage-typed WidthValue of 30, with MaxWidth 300 bounding how wide it
        /// can become.
        /// </summary>
        [UILayoutComponent(
            Name = "entities",
            WidthType = ComponentLengthType.Percentage,
            WidthValue = 30,
            HeightType = ComponentLengthType.Fixed,
            HeightValue = 100,
            MaxWidth = 300,
            TopAttachment = "tools",
            RightAttachment = "splitter"
        )]
        public TreeComponentRenderer Entities { get; set; }

        /// <summary>
        /// The splitter sits between entities and multicomp, each of which names it in its own
        /// Right or LeftAttachment.
        /// </summary>
        [UILayoutComponent(
            Name = "splitter",
            WidthType = ComponentLengthType.FitToContent,
            WidthValue = 8,
            HeightType = ComponentLengthType.Fixed,
            HeightValue = 100,
            TopAttachment = "tools",
            LeftAttachment = "entities",
            RightAttachment = "multicomp"
        )]
        public SplitterComponentRenderer Splitter { get; set; }

        [UILayoutComponent(
            Name = "multicomp",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 100,
            HeightType = ComponentLengthType.Fixed,
            HeightValue = 100,
            TopAttachment = "tools",
            LeftAttachment = "splitter"
        )]
        public TabsComponent MultiComp { get; set; }
    }
}
