/*
 * Button-with-menu component that shows one extension. SetExtension stores the extension, and
 * UpdateData copies its name and icon into the button data through SetDatas before a refresh.
 * Clicks on the main button raise ButtonClicked only when WithClickAction is on.
 */
using Melmedex.ACT.Core.XmlDataModel.UI;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interop;
using System;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Component UI version developper of the ExtensionComponentRenderer
    /// </summary>
    [UIComponent("devExtensionComponent", false)]
    public class DevExtensionComponentRenderer : ButtonWithMenuComponentRenderer
    {
        #region Attributes

        /// <summary>
        /// Icon used when the extension's data model gives an empty icon.
        /// </summary>
        private const String _defaultIcon = "images/defaultExtension.png";

        private ApplicationContext _context;
        private IExtensionDefinition _extension;
        #endregion

        public DevExtensionComponentRenderer(UIContainer container, PanelComponentRenderer parent,
            LayoutDefinition layoutDefinition, XmlDataModel.UI.ComponentDefinition definition, Component component)
            : base(container, parent, layoutDefinition, definition, component)
        {
            // The application context is read once from the container's UIRenderer, and UpdateData
            // later uses its Manager.
            _context = ((UIRenderer)Container.Renderer).ApplicationContext;
            _extension = null;
        }

        protected override DataWebObject InternalCreateData()
        {
            // Starts with blank icon and name until an extension is set.
            ButtonWithMenuWebObject da = (ButtonWithMenuWebObject)base.InternalCreateData();
            da.Icon = "";
            da.Name = "";
            return da;
        }

        /// <summary>
        /// Set the extension shown by this component
        /// </summary>
        public void SetExtension(IExtensionDefinition extension)
        {
            _extension = extension;
            // UpdateData runs before Refresh so the refresh sends the new name and icon.
            UpdateData();
            Refresh();
        }

        public Boolean WithClickAction { get; set; }

        /// <summary>
        /// Get the Extension shown by this component
        /// </summary>
        public IExtensionDefinition Extension
        {
            get { return _extension; }
        }

        public void UpdateData()
        {
            // Nothing happens until an extension has been set.
            if (_extension == null)
                return;

            ButtonWithMenuWebObject data = (ButtonWithMenuWebObject)_data;
            var extensionDataModel = _context.Manager.GetExtensionReader(_extension).GetOriginalDataModel();
            data.Name = _extension.Name;

            string icon = _defaultIcon;
            if (extensionDataModel.Icon != "")
            {
                
                // The icon path is relative to the extension folder; for example, folder "ext/a"
                // and icon "i.png" give "ext/a/i.png".
                icon = _extension.Folder + "/" + extensionDataModel.Icon;
            }

            //set all relative attributes
            SetDatas(_extension.Name, icon, null);
        }

        #region ButtonClicked

        public event ButtonClickedEventHandler ButtonClicked;

        protected override void MainClickOnCalled(CallbackWebObject sender, CallbackEventArgs e)
        {
            // No event is raised when WithClickAction is false or when nothing subscribes;
            // ButtonName comes from the callback's Name.
            if (WithClickAction && ButtonClicked != null)
                ButtonClicked(this, new ButtonClickedEventArgs()
                {
                    ButtonName = sender.Name
                });
        }
        #endregion
    }
}
