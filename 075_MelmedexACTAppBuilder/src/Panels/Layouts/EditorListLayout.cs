/*
 * Declares the screen layout of an editor's entity list: a tools column, a top row with the sort
 * control, search bar, title and help button, and the entity list itself. Each property holds one
 * renderer. Its UILayoutComponent attribute gives it a Name that other components cite in their
 * Left/Right/Top/BottomAttachment values, so every piece is placed relative to its neighbours. The
 * interface exposes the same renderers read-only to code that only needs to reach them.
 */
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.AppBuilder.Panels.Layouts
{
    /// <summary>
    /// Lets callers reach the six renderers without the setters that the layout class declares.
    /// </summary>
    internal interface IEditorListLayout
    {
        ComponentListComponentRenderer Tools { get; }
        SortComponentRenderer Sort { get; }
        SearchBarBarComponentRenderer Search { get; }
        HtmlComponentRenderer Title { get; }
        ButtonComponentRenderer Help { get; }
        ComponentListComponentRenderer Entities { get; }
    }

    internal class EditorListLayout : Layout, IEditorListLayout
    {
        /// <summary>
        /// The tools column and the entities list name each other: tools has RightAttachment
        /// entities and entities has LeftAttachment tools, so renaming either Name breaks both
        /// placements.
        /// </summary>
        [UILayoutComponent(
            Name = "tools",
            WidthType = ComponentLengthType.Percentage,
            HeightType = ComponentLengthType.Fixed,
            HeightValue = 100,
            RightAttachment = "entities",
            RightOffset = 5
        )]
        public ComponentListComponentRenderer Tools { get; set; }

        /// <summary>
        /// Sort and search form the top row side by side, each attached to the other and both
        /// attached at the bottom to entities.
        /// </summary>
        [UILayoutComponent(
            Name = "sort",
            WidthType = ComponentLengthType.Percentage,
            HeightType = ComponentLengthType.Percentage,
            LeftAttachment = "tools",
            BottomAttachment = "entities",
            RightAttachment = "search",
            LeftOffset = 25
        )]
        public SortComponentRenderer Sort { get; set; }

        [UILayoutComponent(
            Name = "search",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 100,
            HeightType = ComponentLengthType.Percentage,
            BottomAttachment = "entities",
            LeftAttachment = "sort",
            LeftOffset = 25,
            RightOffset = 25
        )]
        public SearchBarBarComponentRenderer Search { get; set; }

        /// <summary>
        /// Title sits below search and above entities, and its right edge is pinned by helpButton,
        /// which attaches back to title on its left.
        /// </summary>
        [UILayoutComponent(
            Name = "title",
            WidthType = ComponentLengthType.Percentage,
            HeightType = ComponentLengthType.Percentage,
            LeftAttachment = "tools",
            TopAttachment = "search",
            BottomAttachment = "entities",
            RightAttachment = "helpButton",
            LeftOffset = 25,
            TopOffset = 10,
            BottomOffset = 10
        )]
        public HtmlComponentRenderer Title { get; set; }

        [UILayoutComponent(
            Name = "helpButton",
            WidthType = ComponentLengthType.Percentage,
            HeightType = ComponentLengthType.Percentage,
            LeftAttachment = "title",
            TopAttachment = "search",
            BottomAttachment = "entities",
            TopOffset = 10,
            LeftOffset = 5
        )]
        public ButtonComponentRenderer Help { get; set; }

        [UILayoutComponent(
            Name = "entities",
            WidthType = ComponentLengthType.Fixed,
            WidthValue = 100,
            HeightType = ComponentLengthType.Fixed,
            HeightValue = 100,
            LeftAttachment = "tools",
            TopAttachment = "title",
            LeftOffset = 25,
            RightOffset = 25,
            BottomOffset = 25
        )]
        public ComponentListComponentRenderer Entities { get; set; }
    }
}
