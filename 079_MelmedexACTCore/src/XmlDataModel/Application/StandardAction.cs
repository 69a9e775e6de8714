/*
 * StandardAction tag with three mandatory attributes: an action id, a name and a caption.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    [XmlTag("StandardAction", Description = "Associated the data model to prdefined components.")]
    [Interfaces.System.PublishedApplication("Wizard")]
    public class StandardAction : Tag
    {
        [XmlAttribute("actionId", Mandatory = true)]
        public string ActionId { get; set; }

        [XmlAttribute("name", Mandatory = true)]
        public string Name { get; set; }

        /// <summary>
        /// Unlike task and application tags, the caption is required here and does not fall back to
        /// the name.
        /// </summary>
        [XmlAttribute("caption", Mandatory = true)]
        public string Caption { get; set; }
      }
}
