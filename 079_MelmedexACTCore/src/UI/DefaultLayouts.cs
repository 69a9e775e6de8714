/*
 * Publishes the built-in screen layouts as string names plus a lazily built sequence of
 * LayoutDefinition objects, one per named layout. Each definition wraps a Layout whose Components
 * are positioned by percentage, fixed or fit-to-content sizes and by attachment fields that hold
 * the Name of a sibling component in the same layout. Some components are PanelComponent instances
 * whose RefLayout holds the name of another layout from this same set, so layouts nest by name
 * rather than by object reference. Components pick their implementation either by a ComponentType
 * key string or by a CLR type in ComponentFullType. Each enumeration reruns the iterator and
 * builds brand-new objects.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// Class with all the default layouts
    /// </summary>
    public class DefaultLayouts
    {
        /// <summary>
        /// Layouts are identified by these string values, not by the identifiers, so code that
        /// stores or looks up a layout name should go through the constant. The Empty layout is
        /// yielded with a component list that is present but has no entries.
        /// </summary>
        public const string Empty = "EmptyLayout";
        public const string DefaultLogLayout = "DefaultLogLayout";
        public const string DefaultApplicationLayout = "DefaultApplicationLayout";
        /// <summary>
        /// Here the stored value differs from the identifier: the layout built under this constant
        /// gets the Name "DefaultWizardPageLayout", so matching on the identifier text would miss
        /// it.
        /// </summary>
        public const string DefaultWizardStartPageLayout = "DefaultWizardPageLayout";
        public const string DefaultExtensionEditorLayout = "DefaultExtensionEditorLayout";
        public const string DefaultConsoleLayout = "DefaultConsoleLayout";
        public const string DefaultIOStreamLayout = "DefaultIOStreamLayout";
        public const string DefaultSnippetLayout = "DefaultSnippetLayout";
        public const string DefaultListWizardsLayout = "DefaultListWizardsLayout";
        public const string DefaultWizardLayout = "DefaultWizardLayout";
        public const string DefaultExtensionsManagerLayout = "DefaultExtensionsManagerLayout";
        public const string DefaultDevToolsLayout = "DefaultDevToolsLayout";
        public const string DefaultTabularDataLayout = "DefaultTabularDataLayout";
        public const string OnlyTabularDataLayout = "OnlyTabularDataLayout";
        public const string DefaultOkCancelDialogLayout = "DefaultOkCancelDialogLayout";
        public const string DefaultSnippetPropertiesLayout = "DefaultSnippetPropertiesLayout";
        public const string DefaultCallbackEditorLayout = "DefaultCallbackEditorLayout";
        /// <summary>
        /// This value is used verbatim as the Name of the properties-with-buttons layout yielded
        /// further down, so any lookup has to use the constant rather than retyping the name.
        /// </summary>
        public const string DefaultPropertiesOkCancelLayout = "DefautlPropertiesOkCancelLayout";
        public const string OnlyPropertyLayout = "OnlyPropertyLayout";
        public const string OnlyListLayout = "OnlyListLayout";
        public const string OnlyHtmlLayout = "OnlyHtmlLayout";
        public const string ActionAndPropertyLayout = "ActionAndPropertyLayout";
        public const string OnlyTreeLayout = "OnlyTreeLayout";
        public const string OnlyTreeGridLayout = "OnlyTreeGridLayout";
        /// <summary>
        /// GenericLayout holds a single full-size component keyed "genericComponent".
        /// </summary>
        public const string GenericLayout = "GenericLayout";
        public const string DefaultTabsLayout = "DefaultTabsLayout";
        public const string DebugToolsLayout = "DebugToolsLayout";
        public const string DebuggerLayout = "DebuggerLayout";
        /// <summary>
        /// BreakpointsLayout is the last layout the iterator yields, and its only component is a
        /// panel whose implementation is a tree-grid renderer type.
        /// </summary>
        public const string BreakpointsLayout = "BreakpointsLayout";

        /// <summary>
        /// Function that returns all the default layout definitions
        /// </summary>
        public static IEnumerable<LayoutDefinition> GetDefinitions()
        {
            // These three locals are reused for every layout. Each block replaces them with new
            // objects before any property is set, so a definition that has already been yielded is
            // never changed afterwards. A new block that skipped the "new" and wrote through the
            // old reference would change the previous layout instead.
            LayoutDefinition definition;
            Layout layout;
            Component component;

            // Every block repeats one pattern: a new definition with no Extension, a new Layout
            // attached to it, a Name from the constants, a fresh list, the components, then a
            // yield. Because the list is created here, Components is never null even for a layout
            // with no components.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            // The definition holds a reference to this same Layout object, so setting Name and
            // Components after this assignment still shows up through definition.Layout.
            definition.Layout = layout;
            layout.Name = Empty;
            layout.Components = new List<Component>();
            // Yielding suspends the iterator here. The next layout is only built when the caller
            // asks for the next element, and a caller that stops early never builds the rest.
            yield return definition;

            // GenericLayout: one component filling the whole area, selected by the
            // "genericComponent" key string.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = GenericLayout;
            layout.Components = new List<Component>();
            // All four attachments are set to the empty string and both sizes are 100 percent. The
            // Log and DevTools layouts reuse this single-component shape.
            component = new Component
            {
                Name = "Generic",
                TopAttachment = "",
                LeftAttachment = "",
                RightAttachment = "",
                BottomAttachment = "",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "genericComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // DefaultLogLayout: one full-size component.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DefaultLogLayout;
            layout.Components = new List<Component>();
            // Unlike the key-string components, this one names its implementation by CLR type
            // through ComponentFullType, here the log renderer type. ComponentType is not set.
            component = new Component
            {
                Name = "Log",
                TopAttachment = "",
                LeftAttachment = "",
                RightAttachment = "",
                BottomAttachment = "",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentFullType = typeof(UI.HTMLRenderer.LogComponentRenderer)
            };
            layout.Components.Add(component);
            yield return definition;

            // DefaultApplicationLayout: a header, a toolbar, a tree above a properties panel on
            // the left, a scene graph on the right with a hidden image component sharing its slot,
            // and an action row at the bottom. Attachment names tie these seven components
            // together.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DefaultApplicationLayout;
            layout.Components = new List<Component>();
            // Title and Buttons name each other (Title's BottomAttachment is "Buttons" and
            // Buttons' TopAttachment is "Title"). Title also has 5-unit offsets on all four sides.
            component = new Component
            {
                Name = "Title",
                TopAttachment = "",
                TopOffset = 5,
                LeftAttachment = "",
                LeftOffset = 5,
                RightAttachment = "",
                RightOffset = 5,
                BottomAttachment = "Buttons",
                BottomOffset = 5,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "startPageHeaderComponent",
            };
            layout.Components.Add(component);

            // Buttons sits in the vertical chain between Title and Tree. Only its bottom, left and
            // right offsets are set; no left or right attachment names another component.
            component = new Component
            {
                Name = "Buttons",
                TopAttachment = "Title",
                BottomAttachment = "Tree",
                BottomOffset = 5,
                LeftOffset = 5,
                RightOffset = 5,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "toolbarComponent",
            };
            layout.Components.Add(component);

            // Tree and Properties each take 40 percent width capped by MaxWidth 400 and 50 percent
            // height. Their RightAttachment names SceneGraph, which takes the remaining 60
            // percent, so 40 + 60 = 100 across the row and 50 + 50 = 100 down the left column.
            component = new Component
            {
                Name = "Tree",
                TopAttachment = "Buttons",
                BottomAttachment = "Properties",
                BottomOffset = 5,
                LeftAttachment = "",
                LeftOffset = 5,
                RightAttachment = "SceneGraph",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 40,
                MaxWidth = 400,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 50,
                ComponentType = "treeComponent",
            };
            layout.Components.Add(component);

            // Properties continues the left column: its top names Tree and its bottom names
            // Actions. It uses the same 40 percent / MaxWidth 400 width as Tree so the two line
            // up.
            component = new Component
            {
                Name = "Properties",
                TopAttachment = "Tree",
                LeftAttachment = "",
                LeftOffset = 5,
                BottomAttachment = "Actions",
                BottomOffset = 5,
                RightAttachment = "SceneGraph",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 40,
                MaxWidth = 400,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 50,
                ComponentType = "propertiesComponent",
            };
            layout.Components.Add(component);

            // Actions takes its TopAttachment from SceneGraph rather than from Properties.
            // SceneGraph's BottomAttachment names Actions, so the pair refer to each other. It
            // fits its height to content at full width.
            component = new Component
            {
                Name = "Actions",
                TopAttachment = "SceneGraph",
                BottomAttachment = "",
                BottomOffset = 5,
                LeftAttachment = "",
                LeftOffset = 5,
                RightAttachment = "",
                RightOffset = 5,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "buttonsComponent",
            };
            layout.Components.Add(component);

            // SceneGraph names Tree on its left, Buttons on its top and Actions on its bottom.
            // Height is 100 percent, which is the same as the two 50 percent left-column
            // components stacked.
            component = new Component
            {
                Name = "SceneGraph",
                LeftAttachment = "Tree",
                LeftOffset = 5,
                RightAttachment = "",
                RightOffset = 5,
                BottomAttachment = "Actions",
                BottomOffset = 5,
                TopAttachment = "Buttons",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 60,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "sceneGraphComponent",
            };
            layout.Components.Add(component);

            // Image copies SceneGraph's attachments, offsets and sizes exactly but starts with
            // Visible set to false. Both are added, so the layout holds two components for the
            // same region and only SceneGraph is visible initially.
            component = new Component
            {
                Name = "Image",
                LeftAttachment = "Tree",
                LeftOffset = 5,
                RightAttachment = "",
                RightOffset = 5,
                BottomAttachment = "Actions",
                BottomOffset = 5,
                TopAttachment = "Buttons",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 60,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "imageComponent",
                Visible = false,
            };
            layout.Components.Add(component);
            // The application layout is yielded with seven components, added in the order they
            // appear above.
            yield return definition;

            // DefaultWizardStartPageLayout, yielded under the name "DefaultWizardPageLayout":
            // header, two button lists, a search bar and a list.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DefaultWizardStartPageLayout;
            layout.Components = new List<Component>();
            // Header's BottomAttachment names Search, not the button lists, and Search names
            // Header on its top, so the vertical chain runs Header, Search, List.
            component = new Component
            {
                Name = "Header",
                TopAttachment = "",
                LeftAttachment = "",
                RightAttachment = "",
                BottomAttachment = "Search",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "startPageHeaderComponent",
            };
            layout.Components.Add(component);

            // LeftButtons and RightButtons both attach their top to Header and have identical
            // settings. No other component in this layout names either of them in an attachment,
            // and neither sets left, right or bottom attachments.
            component = new Component
            {
                Name = "LeftButtons",
                TopAttachment = "Header",
                BottomOffset = 10,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "componentListComponent",
            };
            layout.Components.Add(component);

            // RightButtons repeats LeftButtons' settings field for field apart from its Name.
            component = new Component
            {
                Name = "RightButtons",
                TopAttachment = "Header",
                BottomOffset = 10,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "componentListComponent",
            };
            layout.Components.Add(component);

            // Search carries a TopOffset of 60 from Header, the largest offset in this layout.
            component = new Component
            {
                Name = "Search",
                TopAttachment = "Header",
                BottomAttachment = "List",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                TopOffset = 60,
                ComponentType = "searchBarComponent",
            };
            layout.Components.Add(component);

            // List fills the rest of the page at 100 percent and names Search above it. It has no
            // bottom attachment.
            component = new Component
            {
                Name = "List",
                TopAttachment = "Search",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "componentListComponent",
            };
            layout.Components.Add(component);

            // The start page layout is yielded with five components.
            yield return definition;

            // DefaultExtensionsManagerLayout: a header, two half-width button lists side by side,
            // a search bar, a list and a store button stacked below.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DefaultExtensionsManagerLayout;
            layout.Components = new List<Component>();
            // Header sets only a BottomAttachment (LeftButtons). Its top, left and right
            // attachments are left unset here, not set to the empty string.
            component = new Component
            {
                Name = "Header",
                BottomAttachment = "LeftButtons",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "startPageHeaderComponent",
            };
            layout.Components.Add(component);

            // LeftButtons and RightButtons split the row 50 + 50 = 100 percent. They name each
            // other through RightAttachment and LeftAttachment, and both name Search as their
            // bottom.
            component = new Component
            {
                Name = "LeftButtons",
                TopAttachment = "Header",
                RightAttachment = "RightButtons",
                BottomAttachment = "Search",
                BottomOffset = 10,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 50,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "componentListComponent",
            };
            layout.Components.Add(component);

            // RightButtons mirrors LeftButtons: LeftAttachment names LeftButtons, and it uses the
            // same 10-unit bottom offset and fit-to-content height.
            component = new Component
            {
                Name = "RightButtons",
                TopAttachment = "Header",
                LeftAttachment = "LeftButtons",
                BottomAttachment = "Search",
                BottomOffset = 10,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 50,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "componentListComponent",
            };
            layout.Components.Add(component);

            // Search attaches its top to LeftButtons only, with a 20-unit offset. The right-hand
            // list shares the same row, so either one could serve as the anchor.
            component = new Component
            {
                Name = "Search",
                TopAttachment = "LeftButtons",
                BottomAttachment = "List",
                TopOffset = 20,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "searchBarComponent",
            };
            layout.Components.Add(component);

            // List names Search above and StoreButton below. It is the only component here with a
            // percentage height, so it is the one that takes the vertical space.
            component = new Component
            {
                Name = "List",
                TopAttachment = "Search",
                TopOffset = 10,
                LeftAttachment = "",
                RightAttachment = "",
                BottomAttachment = "StoreButton",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "componentListComponent",
            };
            layout.Components.Add(component);

            // StoreButton closes the chain with its top attached to List. It has 10-unit top,
            // bottom and left offsets and a fit-to-content height.
            component = new Component
            {
                Name = "StoreButton",
                TopAttachment = "List",
                TopOffset = 10,
                BottomOffset = 10,
                LeftOffset = 10,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "buttonsComponent",
            };
            layout.Components.Add(component);
            // The extensions manager layout is yielded with six components.
            yield return definition;

            // DefaultDevToolsLayout: one full-size component keyed "devToolsComponent", with all
            // four attachments set to the empty string.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DefaultDevToolsLayout;
            layout.Components = new List<Component>();
            component = new Component
            {
                Name = "Main",
                TopAttachment = "",
                LeftAttachment = "",
                RightAttachment = "",
                BottomAttachment = "",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "devToolsComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // DefaultListWizardsLayout: header, line and list stacked vertically, each with
            // 10-unit left and right offsets.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DefaultListWizardsLayout;
            layout.Components = new List<Component>();
            // Header pairs a fit-to-content height with a HeightValue of 200. Other fit-to-content
            // components in this file use 100 or leave HeightValue out.
            component = new Component
            {
                Name = "Header",
                TopAttachment = "",
                TopOffset = 10,
                LeftAttachment = "",
                LeftOffset = 10,
                RightAttachment = "",
                RightOffset = 10,
                BottomAttachment = "Line1",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 200,
                ComponentType = "startPageHeaderComponent",
            };
            layout.Components.Add(component);

            // Line1 sits between Header and Main, naming each through its top and bottom
            // attachments.
            component = new Component
            {
                Name = "Line1",
                TopAttachment = "Header",
                LeftAttachment = "",
                LeftOffset = 10,
                RightAttachment = "",
                RightOffset = 10,
                BottomAttachment = "Main",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "lineComponent",
            };
            layout.Components.Add(component);

            // Main takes 100 percent height below Line1 and attaches its bottom to the empty
            // string, ending the chain.
            component = new Component
            {
                Name = "Main",
                TopAttachment = "Line1",
                LeftAttachment = "",
                LeftOffset = 10,
                RightAttachment = "",
                RightOffset = 10,
                BottomAttachment = "",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "wizardsListComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // DefaultWizardLayout: title, a steps list and a properties panel side by side, a help
            // area, and submit buttons, all with 10-unit offsets from the outer edges.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DefaultWizardLayout;
            layout.Components = new List<Component>();
            // Title names Steps as its bottom. Properties also attaches its top to Title, but
            // Title does not name it back.
            component = new Component
            {
                Name = "Title",
                TopAttachment = "",
                TopOffset = 10,
                LeftAttachment = "",
                LeftOffset = 10,
                RightAttachment = "",
                RightOffset = 10,
                BottomAttachment = "Steps",
                BottomOffset = 10,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "startPageHeaderComponent",
            };
            layout.Components.Add(component);

            // Steps (30 percent) and Properties (70 percent) fill the width, 30 + 70 = 100. Each
            // takes 50 percent height and names Help as its bottom.
            component = new Component
            {
                Name = "Steps",
                TopAttachment = "Title",
                BottomAttachment = "Help",
                BottomOffset = 10,
                LeftAttachment = "",
                LeftOffset = 10,
                RightAttachment = "Properties",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 30,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 50,
                ComponentType = "stepsListComponent",
            };
            layout.Components.Add(component);

            // Properties names Steps on its left and the empty string on its right with a 10-unit
            // offset, matching Steps' 10-unit left offset on the other edge.
            component = new Component
            {
                Name = "Properties",
                TopAttachment = "Title",
                LeftAttachment = "Steps",
                BottomAttachment = "Help",
                BottomOffset = 10,
                RightAttachment = "",
                RightOffset = 10,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 70,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 50,
                ComponentType = "propertiesComponent",
            };
            layout.Components.Add(component);

            // Help takes the other 50 percent of the height (50 + 50 = 100 with the row above). It
            // attaches its top to Properties only.
            component = new Component
            {
                Name = "Help",
                TopAttachment = "Properties",
                BottomAttachment = "Submit",
                BottomOffset = 10,
                LeftAttachment = "",
                LeftOffset = 10,
                RightAttachment = "",
                RightOffset = 10,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 50,
                ComponentType = "helpContentComponent",
            };
            layout.Components.Add(component);

            // Submit ends the vertical chain with a fit-to-content height and a 10-unit bottom
            // offset.
            component = new Component
            {
                Name = "Submit",
                LeftAttachment = "",
                LeftOffset = 10,
                RightAttachment = "",
                RightOffset = 10,
                BottomAttachment = "",
                BottomOffset = 10,
                TopAttachment = "Help",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "buttonsComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // DefaultTabularDataLayout follows the wizard layout, but the right column is split
            // into a properties panel and a tabular data panel.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DefaultTabularDataLayout;
            layout.Components = new List<Component>();
            // Title names Properties as its bottom, the first component in the right column, not
            // Steps.
            component = new Component
            {
                Name = "Title",
                TopAttachment = "",
                TopOffset = 10,
                LeftAttachment = "",
                LeftOffset = 10,
                RightAttachment = "",
                RightOffset = 10,
                BottomAttachment = "Properties",
                BottomOffset = 10,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "startPageHeaderComponent",
            };
            layout.Components.Add(component);

            // Steps is 67 percent high, the height of the right column stacked beside it:
            // Properties 34 + TabularData 33 = 67. Its RightAttachment names TabularData.
            component = new Component
            {
                Name = "Steps",
                TopAttachment = "Title",
                BottomAttachment = "Help",
                BottomOffset = 10,
                LeftAttachment = "",
                LeftOffset = 10,
                RightAttachment = "TabularData",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 30,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 67,
                ComponentType = "stepsListComponent",
            };
            layout.Components.Add(component);

            // Properties takes 70 percent width beside the 30 percent Steps, so 30 + 70 = 100, and
            // 34 percent height above TabularData.
            component = new Component
            {
                Name = "Properties",
                TopAttachment = "Title",
                LeftAttachment = "Steps",
                BottomAttachment = "TabularData",
                BottomOffset = 10,
                RightAttachment = "",
                RightOffset = 10,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 70,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 34,
                ComponentType = "propertiesComponent",
            };
            layout.Components.Add(component);

            // TabularData sits below Properties and beside Steps, with the same 70 percent width
            // and 33 percent height. Its bottom names Help.
            component = new Component
            {
                Name = "TabularData",
                TopAttachment = "Properties",
                LeftAttachment = "Steps",
                RightAttachment = "",
                RightOffset = 10,
                BottomAttachment = "Help",
                BottomOffset = 10,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 70,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 33,
                ComponentType = "tabularDataComponent",
            };
            layout.Components.Add(component);

            // Help is 33 percent high. With the 67 percent column above, that gives 67 + 33 = 100.
            // Its top names TabularData only.
            component = new Component
            {
                Name = "Help",
                TopAttachment = "TabularData",
                BottomAttachment = "Submit",
                BottomOffset = 10,
                LeftAttachment = "",
                LeftOffset = 10,
                RightAttachment = "",
                RightOffset = 10,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 33,
                ComponentType = "helpContentComponent",
            };
            layout.Components.Add(component);

            // Submit is the same fit-to-content button row used at the bottom of the wizard
            // layout.
            component = new Component
            {
                Name = "Submit",
                LeftAttachment = "",
                LeftOffset = 10,
                RightAttachment = "",
                RightOffset = 10,
                BottomAttachment = "",
                BottomOffset = 10,
                TopAttachment = "Help",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                HeightValue = 100,
                ComponentType = "buttonsComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // OnlyTabularDataLayout: one 100 by 100 percent tabular data component with no
            // attachments set at all.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = OnlyTabularDataLayout;
            layout.Components = new List<Component>();
            component = new Component
            {
                Name = "OnlyTabularData",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "tabularDataComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // DefaultOkCancelDialogLayout: an image and a text block side by side above a row of
            // buttons.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DefaultOkCancelDialogLayout;
            layout.Components = new List<Component>();
            // Image is fixed at 50 units high and 20 percent wide, and Text takes the other 80
            // percent, 20 + 80 = 100. All of Image's offsets are set explicitly to zero.
            component = new Component
            {
                Name = "Image",
                TopAttachment = "",
                TopOffset = 0,
                BottomAttachment = "Buttons",
                BottomOffset = 0,
                LeftAttachment = "",
                LeftOffset = 0,
                RightAttachment = "Text",
                RightOffset = 0,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 20,
                HeightType = ComponentLengthType.Fixed,
                HeightValue = 50,
                ComponentType = "imageComponent"
            };
            layout.Components.Add(component);

            // Text fits its content, but MinHeight 50 keeps it at least as tall as the fixed
            // 50-unit image beside it. LeftAttachment names Image with a 10-unit gap.
            component = new Component
            {
                Name = "Text",
                TopAttachment = "",
                TopOffset = 0,
                BottomAttachment = "Buttons",
                BottomOffset = 0,
                LeftAttachment = "Image",
                LeftOffset = 10,
                RightAttachment = "",
                RightOffset = 0,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 80,
                HeightType = ComponentLengthType.FitToContent,
                MinHeight = 50,
                ComponentType = "htmlComponent"
            };
            layout.Components.Add(component);

            // Buttons attaches its top to Text only, with a 10-unit offset. Both Image and Text
            // name Buttons as their bottom.
            component = new Component
            {
                Name = "Buttons",
                TopAttachment = "Text",
                TopOffset = 10,
                BottomAttachment = "",
                BottomOffset = 0,
                LeftAttachment = "",
                LeftOffset = 0,
                RightAttachment = "",
                RightOffset = 0,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                ComponentType = "buttonsComponent"
            };
            layout.Components.Add(component);
            yield return definition;

            // DefaultConsoleLayout: a toolbar, a snippet tree panel and a history view separated
            // by a splitter, and an editor below.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DefaultConsoleLayout;
            layout.Components = new List<Component>();
            // Toolbar names Snippets as its bottom. Splitter and History also attach their top to
            // Toolbar.
            component = new Component
            {
                Name = "Toolbar",
                TopAttachment = "",
                LeftAttachment = "",
                RightAttachment = "",
                BottomAttachment = "Snippets",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                ComponentType = "toolbarComponent"
            };
            layout.Components.Add(component);

            // This is the first PanelComponent, declared with its full type. The same
            // panelComponent local is reused by the later panel blocks. RefLayout names
            // OnlyTreeLayout, which the iterator only yields further on, so the link is by name
            // rather than to an object. The implementation is given as a CLR type, not a key
            // string.
            Melmedex.ACT.Core.XmlDataModel.UI.PanelComponent panelComponent = new Melmedex.ACT.Core.XmlDataModel.UI.PanelComponent
            {
                Name = "Snippets",
                TopAttachment = "Toolbar",
                LeftAttachment = "",
                RightAttachment = "Splitter",
                BottomAttachment = "Editor",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 20,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentFullType = typeof(UI.UIPanels.Console.SnippetTreePanel),
                RefLayout = OnlyTreeLayout
            };
            // The panel goes into the same Components list as ordinary components, so Components
            // evidently accepts PanelComponent instances.
            layout.Components.Add(panelComponent);

            // The splitter is a fixed 7 units wide between Snippets (20 percent) and History (80
            // percent). Its left and right attachments name those two components.
            component = new Component
            {
                Name = "Splitter",
                TopAttachment = "Toolbar",
                LeftAttachment = "Snippets",
                RightAttachment = "History",
                BottomAttachment = "Editor",
                WidthType = ComponentLengthType.Fixed,
                WidthValue = 7,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "splitterComponent"
            };
            layout.Components.Add(component);

            // History names Splitter on its left and the empty string on its right. Like the Log
            // layout, it picks its renderer by CLR type through ComponentFullType.
            component = new Component
            {
                Name = "History",
                TopAttachment = "Toolbar",
                LeftAttachment = "Splitter",
                RightAttachment = "",
                BottomAttachment = "Editor",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 80,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentFullType = typeof(UI.HTMLRenderer.IOStreamComponentRenderer),
            };
            layout.Components.Add(component);

            // Editor sits below History at full width with a fit-to-content height. Snippets,
            // Splitter and History all name it as their bottom.
            component = new Component
            {
                Name = "Editor",
                TopAttachment = "History",
                LeftAttachment = "",
                RightAttachment = "",
                BottomAttachment = "",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                ComponentType = "editorComponent"
            };
            layout.Components.Add(component);
            yield return definition;

            // DefaultSnippetPropertiesLayout: label, caption field, label, value editor and
            // apply/cancel buttons in a single vertical chain.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DefaultSnippetPropertiesLayout;
            layout.Components = new List<Component>();
            // The caption label fits its content and is the only component here with a top offset
            // (5). Its left and right offsets are also 5.
            component = new Component
            {
                Name = "SnippetCaptionLabel",
                TopAttachment = "",
                LeftAttachment = "",
                RightAttachment = "",
                BottomAttachment = "SnippetCaption",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                ComponentType = "htmlComponent",
                TopOffset = 5,
                LeftOffset = 5,
                RightOffset = 5
            };
            layout.Components.Add(component);

            // SnippetCaption leaves its bottom attachment as the empty string. The next component,
            // SnippetValueLabel, still names it as its top.
            component = new Component
            {
                Name = "SnippetCaption",
                TopAttachment = "SnippetCaptionLabel",
                LeftAttachment = "",
                RightAttachment = "",
                BottomAttachment = "",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                ComponentType = "propertiesComponent",
            };
            layout.Components.Add(component);

            // The second label mirrors the first but has no top offset.
            component = new Component
            {
                Name = "SnippetValueLabel",
                TopAttachment = "SnippetCaption",
                LeftAttachment = "",
                RightAttachment = "",
                BottomAttachment = "SnippetValue",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                ComponentType = "htmlComponent",
                LeftOffset = 5,
                RightOffset = 5
            };
            layout.Components.Add(component);

            // SnippetValue is the only component in this layout with a percentage height (100).
            // Every other component fits its content.
            component = new Component
            {
                Name = "SnippetValue",
                TopAttachment = "SnippetValueLabel",
                LeftAttachment = "",
                RightAttachment = "",
                BottomAttachment = "ApplyCancelProperties",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "editorComponent",
                LeftOffset = 5,
                RightOffset = 5,
            };
            layout.Components.Add(component);

            // ApplyCancelProperties ends the chain with its top attached to SnippetValue and its
            // bottom to the empty string.
            component = new Component
            {
                Name = "ApplyCancelProperties",
                TopAttachment = "SnippetValue",
                LeftAttachment = "",
                RightAttachment = "",
                BottomAttachment = "",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                ComponentType = "buttonsComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // DefaultCallbackEditorLayout: a declaration block, a code editor and buttons stacked
            // vertically.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DefaultCallbackEditorLayout;
            layout.Components = new List<Component>();
            // FunctionDecl sets only a bottom attachment (CodeEditor) plus 10-unit bottom, left
            // and right offsets. It shows content through an htmlComponent.
            component = new Component
            {
                Name = "FunctionDecl",
                BottomAttachment = "CodeEditor",
                BottomOffset = 10,
                LeftOffset = 10,
                RightOffset = 10,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                ComponentType = "htmlComponent"
            };
            layout.Components.Add(component);

            // CodeEditor takes 100 percent height between FunctionDecl and CallbacksEditorButtons,
            // with the same 10-unit side offsets as FunctionDecl.
            component = new Component
            {
                Name = "CodeEditor",
                TopAttachment = "FunctionDecl",
                BottomAttachment = "CallbacksEditorButtons",
                LeftOffset = 10,
                RightOffset = 10,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "editorComponent",
                BottomOffset = 10,
            };
            layout.Components.Add(component);

            // The buttons attach their top to CodeEditor only and set no offsets.
            component = new Component
            {
                Name = "CallbacksEditorButtons",
                TopAttachment = "CodeEditor",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                ComponentType = "buttonsComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // DefaultPropertiesOkCancelLayout: a properties panel above a button row. Both fit
            // their content, so neither has a percentage height.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DefaultPropertiesOkCancelLayout;
            layout.Components = new List<Component>();
            // Properties names Buttons as its bottom, and Buttons names Properties as its top.
            component = new Component
            {
                Name = "Properties",
                BottomAttachment = "Buttons",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                ComponentType = "propertiesComponent",
            };
            layout.Components.Add(component);

            component = new Component
            {
                Name = "Buttons",
                TopAttachment = "Properties",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                ComponentType = "buttonsComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // OnlyPropertyLayout: one 100 by 100 percent properties component. An identical
            // definition under this same name is yielded again further down.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = OnlyPropertyLayout;
            layout.Components = new List<Component>();
            component = new Component
            {
                Name = "Properties",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "propertiesComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // OnlyListLayout: one 100 by 100 percent component keyed "componentListComponent".
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = OnlyListLayout;
            layout.Components = new List<Component>();
            component = new Component
            {
                Name = "List",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "componentListComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // OnlyHtmlLayout: one 100 by 100 percent htmlComponent named "html".
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = OnlyHtmlLayout;
            layout.Components = new List<Component>();
            component = new Component
            {
                Name = "html",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "htmlComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // ActionAndPropertyLayout: an action list that starts hidden, above a properties
            // panel.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = ActionAndPropertyLayout;
            layout.Components = new List<Component>();
            // Actions starts with Visible false. Its BottomAttachment names Properties, and both
            // components carry a 5-unit TopOffset.
            component = new Component
            {
                Name = "Actions",
                BottomAttachment = "Properties",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                ComponentType = "componentListComponent",
                TopOffset = 5,
                Visible = false
            };
            layout.Components.Add(component);

            // Properties takes 100 percent height below Actions.
            component = new Component
            {
                Name = "Properties",
                TopAttachment = "Actions",
                TopOffset = 5,
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "propertiesComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // OnlyTreeLayout: one full-size tree component. The console's Snippets panel and the
            // debugger's Scripts panel both name this layout through RefLayout.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = OnlyTreeLayout;
            layout.Components = new List<Component>();
            component = new Component
            {
                Name = "Tree",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "treeComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // OnlyTreeGridLayout: one full-size component keyed "treeGridComponent".
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = OnlyTreeGridLayout;
            layout.Components = new List<Component>();
            component = new Component
            {
                Name = "TreeGrid",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "treeGridComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // A second definition named OnlyPropertyLayout, with the same single full-size
            // properties component as the earlier one. A full enumeration therefore yields 27
            // definitions but only 26 distinct names.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = OnlyPropertyLayout;
            layout.Components = new List<Component>();
            component = new Component
            {
                Name = "Properties",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "propertiesComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // DefaultTabsLayout: a button list above an area keyed "noComponent". The DebugTools
            // Tabs panel names this layout through RefLayout.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DefaultTabsLayout;
            layout.Components = new List<Component>();
            // The buttons row fits its content and names panels as its bottom. Both names here are
            // lower-case, and attachments must match them exactly.
            component = new Component
            {
                Name = "buttons",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                ComponentType = "componentListComponent",
                BottomAttachment = "panels",
            };
            layout.Components.Add(component);

            // panels fills the remaining 100 percent height and names buttons as its top.
            component = new Component
            {
                Name = "panels",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "noComponent",
                TopAttachment = "buttons"
            };
            layout.Components.Add(component);
            yield return definition;

            // DebugToolsLayout: a fixed-height button list above a tabs panel that nests
            // DefaultTabsLayout.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DebugToolsLayout;
            layout.Components = new List<Component>();
            // Buttons uses a fixed height of 55 rather than fitting its content, and names Tabs as
            // its bottom.
            component = new Component
            {
                Name = "Buttons",
                BottomAttachment = "Tabs",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Fixed,
                HeightValue = 55,
                ComponentType = "componentListComponent",
            };
            layout.Components.Add(component);

            // This PanelComponent is selected by a ComponentType key rather than a CLR type. Its
            // RefLayout names DefaultTabsLayout, which is yielded just before this layout.
            panelComponent = new Melmedex.ACT.Core.XmlDataModel.UI.PanelComponent
            {
                Name = "Tabs",
                TopAttachment = "Buttons",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentType = "tabsComponent",
                RefLayout = DefaultTabsLayout,
            };
            layout.Components.Add(panelComponent);
            yield return definition;

            // DebuggerLayout: toolbar, then a 60 percent-high row (script explorer, splitter,
            // editor), then a 40 percent-high row of two tab areas with a splitter between them.
            // 60 + 40 = 100.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = DebuggerLayout;
            layout.Components = new List<Component>();
            // Toolbar sets top, left and right attachments to the empty string and no bottom
            // attachment. Scripts, Splitter and Editor all name it as their top.
            component = new Component
            {
                Name = "Toolbar",
                TopAttachment = "",
                LeftAttachment = "",
                RightAttachment = "",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.FitToContent,
                ComponentType = "toolbarComponent"
            };
            layout.Components.Add(component);

            // Scripts is 20 percent wide and 60 percent high. It reuses the panelComponent local,
            // names its implementation by CLR type, and refers to OnlyTreeLayout by name.
            panelComponent = new Melmedex.ACT.Core.XmlDataModel.UI.PanelComponent
            {
                Name = "Scripts",
                TopAttachment = "Toolbar",
                LeftAttachment = "",
                RightAttachment = "Splitter",
                BottomAttachment = "",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 20,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 60,
                ComponentFullType = typeof(UI.UIPanels.Debugger.SourceFileExplorerPanel),
                RefLayout = OnlyTreeLayout
            };
            layout.Components.Add(panelComponent);

            // Splitter is a fixed 7 units wide with the same 60 percent height as its neighbours.
            // It names Scripts and Editor on either side.
            component = new Component
            {
                Name = "Splitter",
                TopAttachment = "Toolbar",
                LeftAttachment = "Scripts",
                RightAttachment = "Editor",
                WidthType = ComponentLengthType.Fixed,
                WidthValue = 7,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 60,
                ComponentType = "splitterComponent"
            };
            layout.Components.Add(component);

            // Editor takes 80 percent width beside the 20 percent Scripts panel. It names Splitter
            // on its left and sets no right or bottom attachment.
            component = new Component
            {
                Name = "Editor",
                TopAttachment = "Toolbar",
                LeftAttachment = "Splitter",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 80,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 60,
                ComponentType = "editorComponent"
            };
            layout.Components.Add(component);

            // LeftTabs attaches its top to Scripts, is 100 percent wide and 40 percent high, and
            // names TabSplitter on its right.
            component = new Component
            {
                Name = "LeftTabs",
                TopAttachment = "Scripts",
                RightAttachment = "TabSplitter",
                BottomAttachment = "",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 40,
                ComponentType = "tabsComponent",
            };
            layout.Components.Add(component);

            // TabSplitter repeats the upper splitter's fixed 7-unit width for the lower row.
            component = new Component
            {
                Name = "TabSplitter",
                TopAttachment = "Scripts",
                LeftAttachment = "LeftTabs",
                RightAttachment = "RightTabs",
                BottomAttachment = "",
                WidthType = ComponentLengthType.Fixed,
                WidthValue = 7,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 40,
                ComponentType = "splitterComponent"
            };
            layout.Components.Add(component);

            // RightTabs has a fixed width of 280 rather than a percentage, and names TabSplitter
            // on its left.
            component = new Component
            {
                Name = "RightTabs",
                TopAttachment = "Scripts",
                LeftAttachment = "TabSplitter",
                BottomAttachment = "",
                WidthType = ComponentLengthType.Fixed,
                WidthValue = 280,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 40,
                ComponentType = "tabsComponent",
            };
            layout.Components.Add(component);
            yield return definition;

            // BreakpointsLayout: a single full-size panel component.
            definition = new LayoutDefinition { Extension = null };
            layout = new Layout();
            definition.Layout = layout;
            layout.Name = BreakpointsLayout;
            layout.Components = new List<Component>();
            // BreakpointList is created as a PanelComponent but sets no RefLayout. Its
            // implementation is the tree-grid renderer type given through ComponentFullType.
            panelComponent = new Melmedex.ACT.Core.XmlDataModel.UI.PanelComponent
            {
                Name = "BreakpointList",
                TopAttachment = "",
                LeftAttachment = "",
                RightAttachment = "",
                BottomAttachment = "",
                WidthType = ComponentLengthType.Percentage,
                WidthValue = 100,
                HeightType = ComponentLengthType.Percentage,
                HeightValue = 100,
                ComponentFullType = typeof(UI.HTMLRenderer.TreeGridComponentRenderer),
            };
            layout.Components.Add(panelComponent);
            // This is the iterator's final yield. After it, the sequence ends, and a new
            // enumeration starts again from the Empty layout with fresh objects.
            yield return definition;
        }
    }
}
