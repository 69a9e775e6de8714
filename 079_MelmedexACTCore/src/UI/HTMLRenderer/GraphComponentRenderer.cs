/*
 * Renderer whose only specialisation is the data object it creates.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    public class GraphComponentRenderer : ComponentRenderer
    {
        public GraphComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        { }

        /// <summary>
        /// Creates a GraphWebObject named after the component web object.
        /// </summary>
        protected override DataWebObject InternalCreateData() => new GraphWebObject(_componentWebObject.Name);
    }
}
