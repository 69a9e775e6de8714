using Melmedex.ACT.Core.Attributes;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserInterface.Components;
using CallbackTypes = Melmedex.ACT.Core.Callbacks;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    /// <summary>
    /// Definition of a panel to be used in an application.
    /// </summary>
    [Interfaces.System.PublishedApplication("Wizard")]
    [XmlTag("Panel", Description = "Definition of a panel to be used in an application.")]
    public class Panel : Tag
    {
        /// <summary>
        /// The name attribute is required to identify the panel.
        /// <br/> The name must be unique inside an application.
        /// </summary>
        [XmlAttribute("name", Mandatory = true)]
        public string Name { get; set; }

        /// <summary>
        /// Layout to the panel.
        /// <br/> It must match with an XML template file name (without extension).
        /// <br/> The name must be unique inside an application.
        /// </summary>
        [XmlAttribute("layout", Mandatory = true)]
        public string Layout { get; set; }

        #region Callbacks

        /// <summary>
        /// Call to script function when the panel is initialized (called once).
        /// </summary>
        [XmlTagCallback("OnPanelInitialized", CallbackType = typeof(CallbackTypes.ActionCallback<IPanelComponent>))]
        [Interfaces.System.PublishedApplication("Wizard")]
        public Callback OnPanelInitialized { get; set; }

        /// <summary>
        /// Call to script function when the panel is shown.
        /// </summary>
        [XmlTagCallback("OnPanelShown", CallbackType = typeof(CallbackTypes.ActionCallback<IPanelComponent>))]
        [Interfaces.System.PublishedApplication("Wizard")]
        public Callback OnPanelShown { get; set; }

        /// <summary>
        /// Call to script function when the panel is hidden.
        /// </summary>
        [XmlTagCallback("OnPanelHidden", CallbackType = typeof(CallbackTypes.ActionCallback<IPanelComponent>))]
        [Interfaces.System.PublishedApplication("Wizard")]
        public Callback OnPanelHidden { get; set; }

        #endregion

        /// <summary>
        /// Optional class attribute, alongside the layout.
        /// </summary>
        [XmlAttribute("class")]
        public string Class { get; set; }

        /// <summary>
        /// Only these five view kinds are accepted; each is parsed into the shared View list.
        /// </summary>
        [XmlChildrenTags(typeof(BrowserView))]
        [XmlChildrenTags(typeof(DataModelView))]
        [XmlChildrenTags(typeof(DialogProgressMonitorView))]
        [XmlChildrenTags(typeof(ActionsView))]
        [XmlChildrenTags(typeof(FileToolbarView))]
        public List<View> Views { get; set; }

        /// <summary>
        /// Callback definitions referenced by the panel callbacks above.
        /// </summary>
        [XmlChildrenTags()]
        public List<Callbacks> Callbacks { get; set; }
    }
}
