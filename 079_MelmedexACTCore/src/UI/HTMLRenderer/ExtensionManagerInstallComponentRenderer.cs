/*
 * Builds the data object for the extension-manager install component and turns its click callback
 * into a ButtonClicked event. InternalCreateData creates the object with a callback named
 * "clicked" on the container and subscribes ClickedOnCalled to it. ClickedOnCalled then raises
 * ButtonClicked. The Text setter writes into the object held in _data, so it only works after that
 * object exists.
 */
using Melmedex.ACT.Interfaces.UserInterface.Components;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Defines the <see cref="ExtensionManagerInstallComponentRenderer" />.
    /// </summary>
    [UIComponent("extensionManagerInstallComponent", isActionComponent: true)]
    class ExtensionManagerInstallComponentRenderer : ComponentRenderer
    {
        public ExtensionManagerInstallComponentRenderer(UIContainer container, PanelComponentRenderer parent, LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, XmlDataModel.UI.Component component)
            : base(container, parent, layoutDefinition, definition, component) { }

        protected override DataWebObject InternalCreateData()
        {
            ExtensionManagerInstallWebObject webObject = new ExtensionManagerInstallWebObject(_componentWebObject.Name)
            {
                Clicked = new CallbackWebObject("clicked", Container)
            };
            // The handler is attached to this object's own callback, so each object created here
            // forwards its clicks to this renderer.
            webObject.Clicked.Called += ClickedOnCalled;
            return webObject;
        }

        /// <summary>
        /// With no subscribers the null-conditional Invoke drops the click; ButtonName is the name
        /// of the callback that fired.
        /// </summary>
        private void ClickedOnCalled(CallbackWebObject sender, CallbackEventArgs callbackEventArgs) => ButtonClicked?.Invoke(this, new Interfaces.UserInterface.ButtonClickedEventArgs { ButtonName = sender.Name });
        public event ButtonClickedEventHandler ButtonClicked;

        /// <summary>
        /// Write-only: the direct cast throws if _data holds another type, and Refresh runs after
        /// every assignment.
        /// </summary>
        public string Text { set { ((ExtensionManagerInstallWebObject)_data).Text = value; Refresh(); } }
    }
}
