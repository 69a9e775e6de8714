/*
 * Renderer registered as "genericComponent" that changes nothing in the base renderer except the
 * data it creates.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("genericComponent")]
    public class GenericComponentRenderer : ComponentRenderer
    {
        public GenericComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        { }

        /// <summary>
        /// The data is a GenericWebObject carrying the component web object's name.
        /// </summary>
        protected override DataWebObject InternalCreateData() => new GenericWebObject(_componentWebObject.Name);
    }
}
