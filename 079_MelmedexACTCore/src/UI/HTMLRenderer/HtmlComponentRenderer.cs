/*
 * Renderer for "htmlComponent" that holds an HtmlWebObject as its data. SetHtmlContent and the
 * Content property both read or write that object's Content. Every write through the property is
 * followed by Refresh.
 */
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("htmlComponent", isActionComponent: true)]
    public class HtmlComponentRenderer : ComponentRenderer, IHtmlComponent
    {
        /// <summary>
        /// Two shared filters on the class prefixes "htmlComponent" and "htmlComp", each with
        /// children hierarchy; both fields are public and can be reassigned.
        /// </summary>
        public static IFilter FiltersAll = new Filter("htmlComponent", Filter.Prefix.Class, Filter.Hierarchy.Children);
        public static IFilter FiltersInner = new Filter("htmlComp", Filter.Prefix.Class, Filter.Hierarchy.Children);

        #region Constructor

        public HtmlComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        { }

        #endregion

        protected override DataWebObject InternalCreateData() => new HtmlWebObject(_componentWebObject.Name);

        #region IHtmlComponent

        /// <summary>
        /// Goes through the Content setter, so Refresh runs as well.
        /// </summary>
        public void SetHtmlContent(string content) => Content = content;

        /// <summary>
        /// The getter throws if _data is not an HtmlWebObject, and the setter calls Refresh after
        /// storing the value.
        /// </summary>
        public string Content { get => ((HtmlWebObject)_data).Content; set { ((HtmlWebObject)_data).Content = value; Refresh(); } }

        #endregion
    }
}
