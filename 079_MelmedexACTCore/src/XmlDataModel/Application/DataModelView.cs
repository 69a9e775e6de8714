/*
 * View tag binding a mandatory data model name to up to six optional display components (tree,
 * properties, scene, tabular, chart and image), plus an optional presentation name.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    [Interfaces.System.PublishedApplication("Wizard")]
    [XmlTag("DataModelView", Description = "Associated the data model to prdefined components.")]
    public class DataModelView : View
    {
        /// <summary>
        /// Name of the embedded data model to use for object instances.
        /// </summary>
        [XmlAttribute("dataModel", Mandatory = true)]
        public string DataModel { get; set; }

        /// <summary>
        /// All component attributes are optional, so any subset of them may be given.
        /// </summary>
        [XmlAttribute("treeComponent", Mandatory = false)]
        public string TreeComponent { get; set; }

        [XmlAttribute("propertiesComponent", Mandatory = false)]
        public string PropertiesComponent { get; set; }

        [XmlAttribute("sceneComponent", Mandatory = false)]
        public string SceneComponent { get; set; }

        [XmlAttribute("tabularComponent", Mandatory = false)]
        public string TabularComponent { get; set; }

        [XmlAttribute("chartComponent", Mandatory = false)]
        public string ChartComponent { get; set; }

        [XmlAttribute("imageComponent", Mandatory = false)]
        public string ImageComponent { get; set; }

        /// <summary>
        /// The property is named PresentationName although the XML attribute is presentation.
        /// </summary>
        [XmlAttribute("presentation", Mandatory = false)]
        public string PresentationName { get; set; }
    }
}
