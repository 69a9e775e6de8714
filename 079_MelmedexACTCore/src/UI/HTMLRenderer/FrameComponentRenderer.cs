/*
 * Renderer for "frameComponent" whose data is a FrameWebObject named after the component web
 * object. As the IFrameComponent, it exposes SetHtmlContent, which only records a file name on
 * that object.
 */
using Melmedex.ACT.Core.UI.Style;
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [UIComponent("frameComponent", isActionComponent: true)]
    public class FrameComponentRenderer : ComponentRenderer, IFrameComponent
    {
        #region Constructor

        public FrameComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component)
        { }

        #endregion

        /// <summary>
        /// The as-cast yields null for any other _data type, so the assignment then throws; no
        /// Refresh call follows the change.
        /// </summary>
        public void SetHtmlContent(string filename) => (_data as FrameWebObject).FileName = filename;

        protected override DataWebObject InternalCreateData() => new FrameWebObject(_componentWebObject.Name);
    }
}
