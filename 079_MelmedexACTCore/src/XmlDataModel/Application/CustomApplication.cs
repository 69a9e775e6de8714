/*
 * Root Application tag of a custom application. On top of the base application attributes it names
 * a class, a project extension and the workflow to start. It declares lifecycle callbacks, each an
 * action receiving a Core.CustomApplication.Application. It also gathers panels, one application
 * workflow, language workflows, presentations, data models and product data model converters as
 * child tags.
 */
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.XmlDataModel.Language;
using System.Collections.Generic;
using CallbackTypes = Melmedex.ACT.Core.Callbacks;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    /// <summary>
    /// Definition of a new application.<br/>
    /// </summary>
    [Interfaces.System.PublishedApplication("Wizard")]
    [XmlTag("Application", Description = "Definition of a new application.<br/>")]
    public class CustomApplication : BaseApplication
    {
        [XmlAttribute("class")]
        public string Class { get; set; }

        [XmlAttribute("projectExtName")]
        public string ProjectExtName { get; set; }

        /// <summary>
        /// The attribute is spelled WorkflowToStart with a capital W, unlike the camel-case names
        /// of the other attributes here.
        /// </summary>
        [XmlAttribute("WorkflowToStart")]
        public string WorkflowToStart { get; set; }

        // Call backs
        [XmlTagCallback("OnApplicationStarted", CallbackType = typeof(CallbackTypes.ActionCallback<Core.CustomApplication.Application>))]
        [Interfaces.System.PublishedApplication("Wizard")]
        public Callback OnApplicationStarted { get; set; }

        /// <summary>
        /// Same callback shape as OnApplicationStarted and the three callbacks below: an action
        /// taking the application object.
        /// </summary>
        [XmlTagCallback("OnApplicationFinished", CallbackType = typeof(CallbackTypes.ActionCallback<Core.CustomApplication.Application>))]
        [global::Melmedex.ACT.Interfaces.System.PublishedApplication("Wizard")]
        public Callback OnApplicationFinished { get; set; }

        [XmlTagCallback("OnProjectLoaded", CallbackType = typeof(CallbackTypes.ActionCallback<Core.CustomApplication.Application>))]
        [global::Melmedex.ACT.Interfaces.System.PublishedApplication("Wizard")]
        public Callback OnProjectLoaded { get; set; }

        [XmlTagCallback("OnBeforeProjectClosed", CallbackType = typeof(CallbackTypes.ActionCallback<Core.CustomApplication.Application>))]
        [global::Melmedex.ACT.Interfaces.System.PublishedApplication("Wizard")]
        public Callback OnBeforeProjectClosed { get; set; }

        [XmlTagCallback("OnBeforeSave", CallbackType = typeof(CallbackTypes.ActionCallback<Core.CustomApplication.Application>))]
        [global::Melmedex.ACT.Interfaces.System.PublishedApplication("Wizard")]
        public Callback OnBeforeSave { get; set; }

        [XmlChildrenTags()]
        public List<Panel> Panels { get; set; }

        /// <summary>
        /// A single ApplicationWorkflow rather than a list, unlike Workflows below, which holds
        /// language Workflow tags.
        /// </summary>
        [XmlChildrenTags()]
        public ApplicationWorkflow Workflow { get; set; }

        [XmlChildrenTags()]
        public List<Language.Workflow> Workflows { get; set; }

        [XmlChildrenTags()]
        public List<Presentations> Presentations { get; set; }

        /// <summary>
        /// Only DataModel tags are accepted as children here.
        /// </summary>
        [XmlChildrenTags(typeof(DataModel))]
        public List<DataModel> DataModels { get; set; }

        [XmlChildrenTags()]
        public List<ProductDataModelConverter> ProductDataModelConverters { get; set; }
    }
}
