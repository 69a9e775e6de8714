/*
 * Builds the app-builder IDE inside a given UI container and holds the shared services the rest of
 * the program reaches through it. The constructor runs in a fixed order: it clears the temp
 * folder, creates the connection manager and may connect, gathers feature flags from its arguments
 * and an environment variable, and registers one large named style. It then creates preferences,
 * the main panel and its root entity, may open a project, and publishes itself as an application
 * scope variable. After construction, callers use its properties to check feature flags, record
 * projects in preferences and raise notifications. Dispose releases connections and the panel,
 * then clears the temp folder again.
 */
using Melmedex.ACT.AppBuilder.Entities;
using Melmedex.ACT.AppBuilder.Panels;
using Melmedex.ACT.AppBuilder.Panels.Editor;
using Melmedex.ACT.AppBuilder.Utils;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Core.UI.HTMLRenderer.Style;
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Core.UI.UIPanels;
using Melmedex.ACT.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.AppBuilder
{
    /// <summary>
    /// Disposable because it creates and holds the connection manager and the main panel; Dispose
    /// releases both and clears the temp folder.
    /// </summary>
    public class IDEApp : IDisposable
    {
        /// <summary>
        /// Main IDE panel, created in the constructor once the style block is finished. Only this
        /// class can assign it, and Dispose calls its Dispose.
        /// </summary>
        public IDEPanel Panel { get; private set; }

        /// <summary>
        /// Connection manager built in the constructor with a back-reference to this app. It has a
        /// public setter, so Dispose disposes whatever instance is stored here at that moment, not
        /// necessarily the one the constructor made.
        /// </summary>
        public IDEConnections Connections { get; set; }

        /// <summary>
        /// Created in the constructor before the panel. AddProject and the CurrentProject setter
        /// pass project file paths to it.
        /// </summary>
        public IDEPreferences Preferences { get; private set; }

        /// <summary>
        /// The container given to the constructor, kept so Notify can still send notifications
        /// through it after construction.
        /// </summary>
        private UIContainer _container;

        /// <summary>
        /// Feature flags parsed once in the constructor from the arguments and the environment, and
        /// searched by FeatureIsActive. The field is public and writable, so code outside this
        /// class can replace the set after construction.
        /// </summary>
        public IDEFeatureFlag[] _activeFeatures;

        /// <summary>
        /// clientUri, featuresArgs and projectName are optional. A null or empty URI skips
        /// connecting, a null feature list adds no flags, and a null or empty project name opens no
        /// project. The container must not be null, because its style, panel creation and renderer
        /// are used on every path.
        /// </summary>
        public IDEApp(UIContainer container, string clientUri = null, IEnumerable<string> featuresArgs = null, string projectName = null)
        {
            // The temp folder is cleared here and again in Dispose, so each instance starts and
            // ends with the same helper emptying it.
            IDEUtils.ClearTempFolder();

            _container = container;

            // Connections is created before the optional connect below and before any panel
            // exists. Any connection attempt therefore happens before the UI for this app is
            // built.
            Connections = new IDEConnections(this);
            // A null or empty URI skips ConnectTo; the manager still exists and Connections is
            // never null after this point.
            if (!string.IsNullOrEmpty(clientUri))
            {
                Connections.ConnectTo(clientUri);
            }

            // Holds only the flags that parse successfully. It stays empty when neither source
            // supplies a valid name, and then every FeatureIsActive query returns false.
            var activeFeatures = new List<IDEFeatureFlag>();
            // Names from the arguments come first, then names from the environment. A name given
            // in both places is parsed twice and stored twice, which does no harm because
            // FeatureIsActive only tests membership.
            var featuresList = new List<string>();
            if (featuresArgs != null)
            {
                // The caller's sequence is enumerated once here. Later changes to it do not affect
                // the flags of this instance.
                featuresList.AddRange(featuresArgs);
            }
            // The variable is read once, during construction. When it is not set the call returns
            // null and this source adds nothing.
            var featuresEnv = Environment.GetEnvironmentVariable("ACTAppBuilderFeature");
            if (featuresEnv != null)
            {
                // The value is a comma-separated list of flag names, so "A,B" adds the entries "A"
                // and "B". The pieces are not trimmed: "A, B" passes " B" with its leading space
                // to the parser, and an empty value adds one empty entry.
                featuresList.AddRange(featuresEnv.Split(','));
            }

            // Each entry is parsed on its own, so one bad name does not stop the others. For the
            // list "A,Bogus,C", A and C are added and logged as enabled, while Bogus only produces
            // a warning.
            foreach (string flag in featuresList)
            {
                try
                {
                    // Any exception thrown by the conversion counts as an unknown name. The flag
                    // is added and its success message written only when the conversion returns
                    // normally.
                    IDEFeatureFlag enabledFlag = flag.ToEnum<IDEFeatureFlag>();
                    activeFeatures.Add(enabledFlag);
                    // Logs the raw flag text as it was given, including any spaces, not the parsed
                    // enum value.
                    Melmedex.ACT.Core.Messages.Log.WriteMessage("Feature '" + flag + "' enabled");
                }
                catch (Exception)
                {
                    // The exception object is discarded; only the raw flag text appears in the
                    // warning.
                    Melmedex.ACT.Core.Messages.Log.WriteWarning("Unknown feature (" + flag + ")");
                }
            }
            // Copied into an array once. Later changes to the environment variable or to the
            // caller's list do not change this instance's flags.
            _activeFeatures = activeFeatures.ToArray();

            // Everything between StartNewStyle and EndStyle defines the style named ideStyle. The
            // colour locals below are used only inside this block.
            container.StartNewStyle("ideStyle");
            {
                // Colors
                ColorStyle white = new ColorStyle(255, 255, 255);
                // Colours are given either as RGB components or as hex strings. Several later
                // rules build their colours inline instead of using these locals, so changing a
                // local does not recolour those rules.
                ColorStyle neutralColor = new ColorStyle("#F5F5F5");
                ColorStyle grey = new ColorStyle("#e0e0e0");
                ColorStyle semiDarkGrey = new ColorStyle("#727272");
                ColorStyle darkGrey = new ColorStyle("#444444");
                ColorStyle veryDarkGrey = new ColorStyle("#212121");
                ColorStyle blue = new ColorStyle(33, 150, 243);
                ColorStyle lightBlue = new ColorStyle(187, 222, 251);
                ColorStyle darkBlue = new ColorStyle("#0d47a1");

                // One fluent chain builds every rule of ideStyle. AddFilter and AddFilterState
                // open a nested selector or a state such as hover, checked or disabled, PopFilter
                // closes the innermost one, and ClearFilters returns to the top level. Each
                // property call applies to whatever selectors are open at that point, so moving a
                // call across a PopFilter or ClearFilters changes which elements it styles. Each
                // name passed to ApplyBookmark is set by a Bookmark call earlier in the chain. A
                // block that uses paramItem, tabsUsedButtons, noCommand, cbeditor, layoutEditor or
                // disabled must stay after the block that defines that name.
                StyleFactory
                    .ClearInstance
                        .BackgroundColor(neutralColor)
                        .Color(new ColorStyle("#212121"))
                        .AddFilter(new Filters(IDEBreadCrumb.Filter, ComponentListComponentRenderer.Filter))
                        .Overflow(OverflowType.Auto, true, true)
                        .Padding(25, CSSLengthUnit.Pixels, StyleDirection.Left | StyleDirection.Right)
                    .AddFilter(new Filters(new Filter("currentPathButton", Filter.Prefix.Class, Filter.Hierarchy.Children), new Filter("caption", Filter.Prefix.Class, Filter.Hierarchy.Children)))
                        .FontWeight(FontWeightType.Bold)
                        .FontSize(14, CSSLengthUnit.Points)
                    .PopFilter()
                        .ClearFilters()
                        .AddFilter(new Filters(ButtonComponentRenderer.FiltersBase, new Filter("buttonBorderHover", Filter.Prefix.Class, Filter.Hierarchy.Same)))
                        .AddFilter(ButtonComponentRenderer.FiltersButtonDivOnly)
                            .Border(1, BorderType.Solid, ColorStyle.Transparent, StyleDirection.All)
                            .BorderRadius(2, CSSLengthUnit.Pixels, BorderRadiusDirection.All)
                            .Opacity(0.7)
                        .PopFilter()
                        .AddFilter(new Filters(ButtonComponentRenderer.FiltersUsedOnly, ButtonComponentRenderer.FiltersButtonDivOnly))
                            .Border(1, BorderType.Solid, semiDarkGrey, StyleDirection.All)
                            .Opacity(1.0)
                            .BackgroundColor(ColorStyle.Transparent)
                        .PopFilter()
                        .AddFilter(new Filters(ButtonComponentRenderer.FiltersDisabledOnly, ButtonComponentRenderer.FiltersButtonDivOnly))
                            .Border(1, BorderType.Solid, ColorStyle.Transparent, StyleDirection.All)
                            .Opacity(0.2)
                        .PopFilter()
                        .ClearFilters()
                        .AddFilter("entities")
                        .AddFilter(EntityTileComponent.FiltersAll)
                        .AddFilter(ButtonComponentRenderer.FiltersAll).Bookmark("paramItem")
                            .BackgroundColor(ColorStyle.White)
                            .Border(1, BorderType.Solid, grey, StyleDirection.All)
                            .BorderRadius(2, CSSLengthUnit.Pixels, BorderRadiusDirection.All)
                            .AddFilterState("hover")
                                .BorderColor(semiDarkGrey, StyleDirection.All)
                            .PopFilter()
                        .PopFilter()
                        .AddFilter(HtmlComponentRenderer.FiltersInner)
                            .Overflow(OverflowType.Auto, true, true)
                            .CSS("text-overflow", "ellipsis")
                        .PopFilter()
                    .PopFilter()
                    .ClearFilters()
                    .AddFilter("install_tool")
                        .ApplyBookmark("paramItem")
                    .ClearFilters()
                    .AddFilter(PropertiesComponentRenderer.FiltersCheckbox)
                        .Display(DisplayType.Inline)
                        .AddFilter(new Filter("label", Filter.Prefix.Class, Filter.Hierarchy.ImmediateChildren))
                            .Cursor(CursorType.Pointer)
                            .Padding(22, CSSLengthUnit.Pixels, StyleDirection.Left)
                            .CSS("background", "url('images/checkbox_uncheck.png') no-repeat")
                            .AddFilterState("hover")
                                .CSS("background", "url('images/checkbox_uncheck_hover.png') no-repeat")
                            .PopFilter()
                        .PopFilter()
                        .AddFilterState("checked")
                            .AddFilter(new Filter("label", Filter.Prefix.Class, Filter.Hierarchy.ImmediateChildren))
                            .CSS("background", "url('images/checkbox_check.png') no-repeat")
                            .Color(blue)
                        .PopFilter()
                    .PopFilter()
                    .ClearFilters()
                    .AddFilter(PropertiesComponentRenderer.FiltersButtons)
                        .Border(1, BorderType.Solid, grey, StyleDirection.All)
                        .BorderRadius(2, CSSLengthUnit.Pixels, BorderRadiusDirection.All)
                        .Padding(5, CSSLengthUnit.Pixels, StyleDirection.Left | StyleDirection.Right)
                        .CSS("width", "auto")
                        .Color(ColorStyle.Black)
                        .BackgroundColor(neutralColor)
                        .AddFilterState("hover")
                            .Border(1, BorderType.Solid, semiDarkGrey, StyleDirection.All)
                        .PopFilter()
                    .ClearFilters()
                    .AddFilter(PropertiesComponentRenderer.FiltersMessage)
                        .Padding(2, CSSLengthUnit.Pixels, StyleDirection.All)
                        .FontWeight(FontWeightType.Bold)
                    .PopFilter()
                    .AddFilter(PropertiesComponentRenderer.FiltersMessageError)
                        .Color(ColorStyle.White)
                        .BackgroundColor(new ColorStyle("#E53935"))
                    .PopFilter()
                    .AddFilter(PropertiesComponentRenderer.FiltersMessageWarning)
                        .Color(ColorStyle.Black)
                        .BackgroundColor(new ColorStyle("#FDD835"))
                    .PopFilter()
                    .AddFilter(PropertiesComponentRenderer.FiltersMessageInfo)
                        .Color(new ColorStyle(127, 127, 127))
                    .PopFilter()
                    .AddFilter(new Filters(SortComponentRenderer.FiltersAll, ButtonComponentRenderer.FiltersAll))
                        .Border(1, BorderType.Solid, new ColorStyle("#9E9E9E"), StyleDirection.All)
                        .BorderRadius(5, CSSLengthUnit.Pixels, BorderRadiusDirection.All)
                        .AddFilterState("hover")
                            .BorderColor(new ColorStyle("#727272"), StyleDirection.All)
                        .PopFilter()
                    .PopFilter()
                    .AddFilter(SortComponentRenderer.FiltersAscButton)
                        .BorderRadius(0, CSSLengthUnit.Pixels, BorderRadiusDirection.TopLeft | BorderRadiusDirection.BottomLeft)
                    .PopFilter()
                    .AddFilter(SortComponentRenderer.FiltersDscButton)
                        .BorderRadius(0, CSSLengthUnit.Pixels, BorderRadiusDirection.TopRight | BorderRadiusDirection.BottomRight)
                    .ClearFilters()
                    .AddFilter(StartPageHeaderComponentRenderer.FiltersAll)
                        .CSS("background", "#eeeeee url('images/banner_full_gray.jpg') no-repeat fixed top right")
                        .Overflow(OverflowType.Auto, true, true)
                        .AddFilter("headerComp")
                            .Height(60, CSSLengthUnit.Pixels)
                        .PopFilter()
                        .AddFilter("banner")
                            .Display(DisplayType.Inline)
                        .PopFilter()
                    .ClearFilters()
                    .AddFilter("ideToolbar")
                        .BackgroundColor(grey)
                    .ClearFilters()
                    .AddFilter("actionsLeft")
                        .Padding(25, CSSLengthUnit.Pixels, StyleDirection.Left)
                    .ClearFilters()
                    .AddFilter("actionsRight")
                        .Padding(25, CSSLengthUnit.Pixels, StyleDirection.Right)
                    .ClearFilters()
                    .AddFilter(IDEXmlBuilderPanel.FilterAll)
                        .BackgroundColor(white)
                        .AddFilter(TreeComponentRenderer.FiltersAll)
                            .Border(2, BorderType.Solid, veryDarkGrey, StyleDirection.Top | StyleDirection.Right)
                        .PopFilter()
                        .AddFilter(PropertiesComponentRenderer.FiltersAll)
                            .Border(2, BorderType.Solid, veryDarkGrey, StyleDirection.Top)
                            .Padding(25, CSSLengthUnit.Pixels, StyleDirection.All)
                        .PopFilter()
                    .ClearFilters()
                    .AddFilter(EditorWizardPanel.ClassName)
                        .BackgroundColor(white)
                        .FontSize(12, CSSLengthUnit.Points)
                        .AddFilter("steps")
                        .AddFilter(ButtonComponentRenderer.FiltersBase)
                            .BorderRadius(4, CSSLengthUnit.Pixels, BorderRadiusDirection.All)
                            .Border(1, BorderType.Solid, semiDarkGrey, StyleDirection.All)
                            .BackgroundColor(white)
                            .Color(darkGrey)
                            .FontSize(14, CSSLengthUnit.Points)
                        .PopFilter()
                        .AddFilter(ButtonComponentRenderer.FiltersUsed)
                            .BorderColor(darkBlue, StyleDirection.All)
                            .Color(white)
                            .BackgroundColor(blue)
                        .PopFilter()
                    .PopFilter()
                    .AddFilter("properties")
                        .Border(2, BorderType.Solid, veryDarkGrey, StyleDirection.Top | StyleDirection.Right)
                    .PopFilter()
                    .AddFilter("callbacks")
                        .Border(2, BorderType.Solid, veryDarkGrey, StyleDirection.Top)
                    .PopFilter()
                    .AddFilter("addStepButton")
                        .AddFilter(ButtonComponentRenderer.FiltersBase)
                            .Border(2, BorderType.Solid, lightBlue, StyleDirection.All)
                            .BorderRadius(4, CSSLengthUnit.Pixels, BorderRadiusDirection.All)
                        .PopFilter()
                        .AddFilter(ButtonComponentRenderer.FiltersBaseUsed)
                            .BorderColor(blue, StyleDirection.All)
                        .PopFilter()
                        .AddFilter(ButtonComponentRenderer.FiltersUsed)
                            .BorderColor(new ColorStyle("transparent"), StyleDirection.All)
                        .PopFilter()
                    .ClearFilters()
                    .AddFilter(EditorCallbacksPanel.FiltersAll).Bookmark("cbeditor")
                        .AddFilter("title")
                            .FontSize(14, CSSLengthUnit.Points)
                        .PopFilter()
                    .AddFilter(new Filters(new Filter("resetButton", Filter.Prefix.Class, Filter.Hierarchy.Children), ButtonComponentRenderer.FiltersButtonDivOnly))
                        .Border(1, BorderType.Solid, semiDarkGrey, StyleDirection.All)
                        .BorderRadius(2, CSSLengthUnit.Pixels, BorderRadiusDirection.All)
                    .PopFilter()
                    .AddFilter(new Filters(TabsComponent.FiltersAll, new Filter("buttons", Filter.Prefix.Class, Filter.Hierarchy.Children)))
                        .BackgroundColor(ColorStyle.Transparent)
                        .Border(2, BorderType.Solid, veryDarkGrey, StyleDirection.Bottom)
                        .AddFilter(ButtonComponentRenderer.FiltersBaseUsed).Bookmark("tabsUsedButtons")
                            .BackgroundColor(semiDarkGrey)
                            .Color(white)
                        .PopFilter()
                        .AddFilter(ButtonComponentRenderer.FiltersBase).Bookmark("tabsButtons")
                            .BackgroundColor(grey)
                            .Color(semiDarkGrey)
                        .PopFilter()
                        .AddFilter(ButtonComponentRenderer.FiltersBaseDisabled).Bookmark("tabsDisabledButtons")
                            .BackgroundColor(neutralColor)
                            .Color(grey)
                        .PopFilter()
                        .AddFilter(ButtonComponentRenderer.FiltersUsed).ApplyBookmark("tabsUsedButtons")
                        .PopFilter()
                        .AddFilter(ButtonComponentRenderer.FiltersAll).ApplyBookmark("tabsButtons")
                        .PopFilter()
                        .AddFilter(ButtonComponentRenderer.FiltersDisabled).ApplyBookmark("tabsDisabledButtons")
                        .PopFilter()
                    .PopFilter()
                    .ClearFilters()
                    .AddFilter(EditorCodePanel.FiltersAll)
                        .AddFilter("parameters")
                            .AddFilter(new Filter("ul", Filter.Prefix.Tag, Filter.Hierarchy.Children))
                                .Margin(10, CSSLengthUnit.Pixels, StyleDirection.Top | StyleDirection.Bottom)
                                .CSS("list-style-type", "circle")
                            .PopFilter()
                        .PopFilter()
                    .ClearFilters()
                    .AddFilter(EditorRecordPanel.FiltersAll)
                        .AddFilter("journalEntity")
                            .Padding(5, CSSLengthUnit.Pixels, StyleDirection.Top | StyleDirection.Bottom)
                            .Padding(15, CSSLengthUnit.Pixels, StyleDirection.Left | StyleDirection.Right)
                            .Color(semiDarkGrey)
                            .Border(1, BorderType.Solid, semiDarkGrey, StyleDirection.All)
                            .BorderRadius(5, CSSLengthUnit.Pixels, BorderRadiusDirection.All)
                            .AddFilter("commandEntity", Filter.Prefix.Class, Filter.Hierarchy.Same)
                                .FontSize(14, CSSLengthUnit.Points)
                                .Cursor(CursorType.Pointer)
                                .BackgroundColor(grey)
                                .Margin(15, CSSLengthUnit.Pixels, StyleDirection.Top)
                            .PopFilter()
                            .AddFilter("outputEntity", Filter.Prefix.Class, Filter.Hierarchy.Same).Bookmark("noCommand")
                                .FontSize(12, CSSLengthUnit.Points)
                                .Cursor(CursorType.Pointer)
                                .BackgroundColor(white)
                                .AddFilterState("hover")
                                    .BackgroundColor(new ColorStyle("#FF006E"))
                                    .Color(white)
                                    .BorderColor(darkGrey, StyleDirection.All)
                                .PopFilter()
                                .AddFilter("activated", Filter.Prefix.Class, Filter.Hierarchy.Same)
                                    .BackgroundColor(new ColorStyle("#FF006E"))
                                    .Color(white)
                                    .AddFilterState("hover")
                                        .Color(white)
                                        .BackgroundColor(new ColorStyle("#FF006E").Darker(0.2f))
                                    .PopFilter()
                                .PopFilter()
                            .PopFilter()
                            .AddFilter("parameterEntity", Filter.Prefix.Class, Filter.Hierarchy.Same)
                            .ApplyBookmark("noCommand")
                                .AddFilterState("hover")
                                    .BackgroundColor(blue)
                                .PopFilter()
                                .AddFilter("activated", Filter.Prefix.Class, Filter.Hierarchy.Same)
                                    .BackgroundColor(blue)
                                    .AddFilterState("hover")
                                        .BackgroundColor(blue.Darker(0.2f))
                                    .PopFilter()
                                .PopFilter()
                            .PopFilter()
                            .AddFilter("startButton", Filter.Prefix.Class, Filter.Hierarchy.Same)
                                .ApplyBookmark("noCommand")
                                .AddFilterState("hover")
                                    .BackgroundColor(neutralColor)
                                    .Color(semiDarkGrey)
                                .PopFilter()
                                .AddFilter("start", Filter.Prefix.Class, Filter.Hierarchy.Same)
                                    .BackgroundColor(new ColorStyle("#009900"))
                                    .Color(white)
                                    .AddFilterState("hover")
                                        .BackgroundColor(new ColorStyle("#00FF00"))
                                    .PopFilter()
                                .PopFilter()
                                .AddFilter("stop", Filter.Prefix.Class, Filter.Hierarchy.Same)
                                    .BackgroundColor(new ColorStyle("#990000"))
                                    .Color(white)
                                    .AddFilterState("hover")
                                        .BackgroundColor(new ColorStyle("#FF0000"))
                                    .PopFilter()
                                .PopFilter()
                            .PopFilter()
                        .PopFilter()
                    .ClearFilters()
                    .AddFilter(EditorPropertiesPanel.FiltersAll).ApplyBookmark("cbeditor")
                        .AddFilter("tools")
                            .BackgroundColor(ColorStyle.Transparent)
                        .PopFilter()
                        .AddFilter("entities")
                            .Border(2, BorderType.Solid, veryDarkGrey, StyleDirection.Top)
                        .PopFilter()
                        .AddFilter(PropertiesComponentRenderer.FiltersAll)
                            .Padding(25, CSSLengthUnit.Pixels, StyleDirection.All)
                        .PopFilter()
                        .AddFilter(PropertiesComponentRenderer.FiltersMessageError)
                            .Display(DisplayType.Inline)
                        .PopFilter()
                    .ClearFilters()
                    .AddFilter(EditorLayoutPanel.ClassName)
                    .AddFilter("UIComponentEntity").Bookmark("layoutEditor")
                        .Border(1, BorderType.Solid, blue, StyleDirection.All)
                        .BorderWidth(10, CSSLengthUnit.Pixels, StyleDirection.Top)
                        .BackgroundColor(white)
                        .FontWeight(FontWeightType.Bold)
                        .FontSize(22, CSSLengthUnit.Pixels)
                        .Opacity(0.5)
                        .TextAlign(TextAlignType.Center)
                        .AddFilterState("hover")
                            .Opacity(1.0)
                        .PopFilter()
                    .PopFilter()
                    .AddFilter("UIPanelComponentEntity")
                        .ApplyBookmark("layoutEditor")
                        .BorderColor(ColorStyle.Red, StyleDirection.All)
                    .PopFilter()
                    .ClearFilters()
                    .AddFilter(EditorResourcesPanel.ClassName)
                        .BackgroundColor(white)
                        .Border(1, BorderType.Solid, veryDarkGrey, StyleDirection.Top)
                        .AddFilter("tools")
                            .Padding(10, CSSLengthUnit.Pixels, StyleDirection.All)
                            .Padding(25, CSSLengthUnit.Pixels, StyleDirection.Left)
                        .PopFilter()
                        .AddFilter(TabsComponent.FiltersAll)
                            .Border(1, BorderType.Solid, veryDarkGrey, StyleDirection.Top)
                        .PopFilter()
                        .AddFilter(TreeComponentRenderer.FiltersAll)
                            .Border(1, BorderType.Solid, veryDarkGrey, StyleDirection.Top)
                            .AddFilter("itemicon")
                                .Width(16, CSSLengthUnit.Pixels)
                                .Height(16, CSSLengthUnit.Pixels)
                            .PopFilter()
                        .PopFilter()
                        .AddFilter("FolderPreview")
                            .Padding(25, CSSLengthUnit.Pixels, StyleDirection.All)
                        .PopFilter()
                    .AddFilter(new Filters(TabsComponent.FiltersAll, new Filter("readonly", Filter.Prefix.Class, Filter.Hierarchy.Same)))
                        .Opacity(0.7)
                    .PopFilter()
                    .AddFilter(TreeComponentRenderer.FiltersAll)
                        .AddFilter("jqx-tree-dropdown")
                            .Padding(20, CSSLengthUnit.Pixels, StyleDirection.Left)
                        .PopFilter()
                        .AddFilter("readonly")
                            .AddFilter(new Filter("jqx-tree-item", Filter.Prefix.Class, Filter.Hierarchy.Follow))
                            .FontStyle(FontStyle.Italic)
                            .PopFilter()
                        .PopFilter()
                    .PopFilter()
                    .ClearFilters()
                    .AddFilter(DialogComponentRenderer.FiltersHeader)
                        .BackgroundColor(ColorStyle.White)
                        .Color(new ColorStyle("#212121"))
                        .Border(0, BorderType.Solid, ColorStyle.White, StyleDirection.Bottom)
                        .Padding(20, CSSLengthUnit.Pixels, StyleDirection.All)
                        .FontSize(14, CSSLengthUnit.Points)
                        .AddFilter("jqx-window-close-button-background")
                            .CSS("width", "25px !important")
                            .CSS("height", "25px !important")
                        .AddFilter("jqx-window-close-button")
                            .CSS("background-image", "url(images/ide/dialogClose.png)")
                            .Opacity(0.6)
                            .AddFilterState("hover")
                                .Opacity(1)
                            .PopFilter()
                        .PopFilter()
                    .PopFilter()
                    .ClearFilters()
                    .AddFilter(DialogComponentRenderer.FiltersAll)
                        .BackgroundColor(white)
                        .AddFilter(new Filters(HtmlComponentRenderer.FiltersAll, new Filter("Text", Filter.Prefix.Class, Filter.Hierarchy.Same)))
                            .Padding(20, CSSLengthUnit.Pixels, StyleDirection.Bottom | StyleDirection.Right)
                        .PopFilter()
                        .AddFilter(PropertiesComponentRenderer.FiltersAll)
                            .Padding(20, CSSLengthUnit.Pixels, StyleDirection.All)
                        .PopFilter()
                        .AddFilter(ButtonsComponentRenderer.FiltersAll)
                            .Padding(0, CSSLengthUnit.Pixels, StyleDirection.Top)
                            .Padding(20, CSSLengthUnit.Pixels, StyleDirection.Bottom)
                        .PopFilter()
                        .ClearFilters()
                        .AddFilter(ButtonsComponentRenderer.FiltersButton)
                            .Border(1, BorderType.Solid, grey, StyleDirection.All)
                            .BorderRadius(2, CSSLengthUnit.Pixels, BorderRadiusDirection.All)
                            .Height(24, CSSLengthUnit.Pixels)
                            .MinWidth(100, CSSLengthUnit.Pixels)
                            .Margin(7, CSSLengthUnit.Pixels, StyleDirection.Left | StyleDirection.Right)
                            .BackgroundColor(neutralColor)
                            .AddFilterState("enabled").AddFilterState("hover")
                                .Border(1, BorderType.Solid, semiDarkGrey, StyleDirection.All)
                            .PopFilter().PopFilter()
                            .AddFilterState("disabled").Bookmark("disabled")
                                .BackgroundColor(white)
                                .Color(grey)
                                .BorderColor(neutralColor, StyleDirection.All)
                            .PopFilter()
                            .AddFilter(new Filter("default", Filter.Prefix.Class, Filter.Hierarchy.Same))
                                .Color(new ColorStyle("#212121"))
                                .Border(1, BorderType.Solid, grey, StyleDirection.All)
                                .BackgroundColor(neutralColor)
                                .AddFilterState("disabled")
                                    .ApplyBookmark("disabled")
                                .PopFilter()
                            .PopFilter()
                    .ClearFilters()
                    .AddFilter(IDEMoreMenu.ClassName)
                        .BackgroundColor(ColorStyle.Transparent)
                        .AddFilter("buttons")
                            .Border(1, BorderType.Solid, semiDarkGrey, StyleDirection.All)
                            .BorderRadius(2, CSSLengthUnit.Pixels, BorderRadiusDirection.All)
                            .BackgroundColor(white)
                        .PopFilter()
                    .ClearFilters()
                    .AddFilter(DialogComponentRenderer.FiltersAll)
                        .AddFilter(LogComponentRenderer.FiltersAll)
                            .BackgroundColor(white)
                            .Border(1, BorderType.Solid, darkGrey, StyleDirection.All)
                            .BorderRadius(2, CSSLengthUnit.Pixels, BorderRadiusDirection.All)
                            .AddFilter("h1", Filter.Prefix.Tag, Filter.Hierarchy.Children)
                                .AddFilterState("first-child")
                                    .Display(DisplayType.Inline)
                                .PopFilter()
                            .PopFilter()
                        .PopFilter()
                    .PopFilter()
                    .AddFilter(new Filters(DialogComponentRenderer.FiltersAll, new Filter("__dialogComp__preferenceWindow", Filter.Prefix.Class, Filter.Hierarchy.Children)))
                        .Border(1, BorderType.Solid, darkGrey, StyleDirection.All)
                        .BorderRadius(2, CSSLengthUnit.Pixels, BorderRadiusDirection.All)
                    .PopFilter()
                    .AddFilter(new Filters(DialogComponentRenderer.FiltersAll, new Filter("helpDialog", Filter.Prefix.Class, Filter.Hierarchy.Same)))
                        .Overflow(OverflowType.Auto, true, true)
                        .Border(1, BorderType.Solid, darkGrey, StyleDirection.All)
                        .BorderRadius(2, CSSLengthUnit.Pixels, BorderRadiusDirection.All)
                        .AddFilter("title")
                            .Padding(20, CSSLengthUnit.Pixels, StyleDirection.Top | StyleDirection.Left)
                            .Padding(10, CSSLengthUnit.Pixels, StyleDirection.Bottom)
                            .FontSize(16, CSSLengthUnit.Points)
                            .FontWeight(FontWeightType.Bold)
                        .PopFilter()
                        .AddFilter("help")
                            .AddFilter(HtmlComponentRenderer.FiltersInner)
                                .Overflow(OverflowType.Hidden, false, true)
                                .Overflow(OverflowType.Auto, true, false)
                            .PopFilter()
                            .AddFilter("helpContent")
                                .Padding(20, CSSLengthUnit.Pixels, StyleDirection.Right)
                            .PopFilter()
                            .FontSize(12, CSSLengthUnit.Points)
                            .Padding(20, CSSLengthUnit.Pixels, StyleDirection.Left)
                            .AddFilter("title2")
                                .FontWeight(FontWeightType.Bold)
                            .PopFilter()
                            .AddFilter(new Filter("collapse", Filter.Prefix.Attribute, Filter.Hierarchy.Children))
                                .Padding(10, CSSLengthUnit.Pixels, StyleDirection.Top | StyleDirection.Bottom)
                                .Cursor(CursorType.Pointer)
                            .PopFilter()
                            .AddFilter(new Filter("ul", Filter.Prefix.Tag, Filter.Hierarchy.Children))
                                .Padding(20, CSSLengthUnit.Pixels, StyleDirection.Left)
                                .Margin(0, CSSLengthUnit.Pixels, StyleDirection.All)
                                .CSS("list-style-type", "square")
                            .PopFilter()
                            .AddFilter(new Filter("li", Filter.Prefix.Tag, Filter.Hierarchy.Children))
                                .Padding(5, CSSLengthUnit.Pixels, StyleDirection.Top | StyleDirection.Bottom)
                            .PopFilter()
                        .PopFilter()
                    .PopFilter();
            }
            // Closes the ideStyle block. The panel and everything after it are created only once
            // the style is complete.
            container.EndStyle();
            {
                // Preferences is created before the panel and root entity. AddProject and the
                // CurrentProject setter therefore find it set if they are reached while those
                // objects are being built or while a project is opened below.
                this.Preferences = new IDEPreferences();
                // The main panel is created in the same container the style was registered on.
                this.Panel = container.CreateNoLayoutPanel<IDEPanel>(false);
                // The back-reference is assigned before Initialize runs, so it is already in place
                // while the panel initializes.
                this.Panel.IDEApp = this;
                ((ComponentRenderer)this.Panel).Initialize();
                {
                    // The root entity receives this app and is installed as the panel's root
                    // before any project is opened. Opening a project below goes through the
                    // panel's current editor.
                    IDERootEntity root = new IDERootEntity(this);
                    this.Panel.SetRootEntity(root);
                    {
                        // With a project name, the extension is opened and the panel navigates to
                        // it. Without one, the panel stays on the root entity.
                        if (!string.IsNullOrEmpty(projectName))
                        {
                            // At this point the panel's current editor must be an
                            // ExtensionsEditor. Any other editor type makes the cast throw
                            // InvalidCastException, and construction ends with that exception.
                            var entity = ((Editors.ExtensionsEditor)Panel.CurrentEditor).OpenExtension(projectName);
                            Panel.GoToNewEntity(entity);
                        }
                        // The application API is taken from the container's renderer context,
                        // which is the same container that holds the panel.
                        Melmedex.ACT.Core.Application.ApplicationAPI appAPI = container.Renderer.ApplicationContext.ApplicationAPI;
                        // Registered last, under the name IDEApp. By then the panel, the root
                        // entity and any requested project are already set up, so anything reading
                        // the variable gets a fully built instance.
                        appAPI.AddScopeVariable("IDEApp", this);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the project's file path to preferences and returns the ProjectInfo that
        /// preferences give back. A null project throws NullReferenceException when FilePath is
        /// read, before preferences are touched.
        /// </summary>
        public ProjectInfo AddProject(IDEProjectFile project)
        {
            return Preferences.AddProject(project.FilePath);
        }

        /// <summary>
        /// Backing field for CurrentProject; it is null until a project is assigned.
        /// </summary>
        IDEProjectFile _currentProject;
        /// <summary>
        /// Anyone can read this property, but it can only be assigned within this assembly.
        /// Assigning a project also reports it to preferences as the one in use.
        /// </summary>
        public IDEProjectFile CurrentProject
        {
            get
            {
                return _currentProject;
            }
            internal set
            {
                this._currentProject = value;

                // Assigning null clears the field without calling Preferences, so the preferences
                // keep whatever project was last reported. For a non-null project the field is
                // updated first and UseProject is called afterwards, so CurrentProject already
                // returns the new value during that call.
                if (value != null)
                {
                    Preferences.UseProject(value.FilePath);
                }
            }
        }

        /// <summary>
        /// Disposes the connection manager, then the panel, and clears the temp folder last, so the
        /// folder is emptied only after both have been disposed.
        /// </summary>
        public void Dispose()
        {
            this.Connections.Dispose();
            this.Panel.Dispose();

            IDEUtils.ClearTempFolder();
        }

        /// <summary>
        /// Searches the array built in the constructor element by element. When neither source gave
        /// a valid flag the array is empty, so every query returns false.
        /// </summary>
        public bool FeatureIsActive(IDEFeatureFlag feature)
        {
            return _activeFeatures.Contains(feature);
        }

        /// <summary>
        /// Sends the message through the container first and then, unless writeInLog is false, also
        /// logs it with a "Notification - " prefix. For example, Notify(type, "Saved") sends Saved
        /// and logs "Notification - Saved". The notification type is passed only to the container
        /// and never appears in the log line.
        /// </summary>
        public void Notify(TypeNotification typeNotification, string message, bool writeInLog = true)
        {
            // Goes through the container kept from construction, so notifications reach the same
            // UI the panel lives in.
            _container.SendNotification(typeNotification, message);

            if (writeInLog)
            {
                Melmedex.ACT.Core.Messages.Log.WriteMessage("Notification - " + message);
            }
        }
    }
}
