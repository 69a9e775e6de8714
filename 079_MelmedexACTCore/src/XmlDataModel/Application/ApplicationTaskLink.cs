/*
 * XML Link tag whose mandatory from and to attributes identify the two ends of a task link inside
 * an application workflow.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    [XmlTag("Link", Description = "Definition of a new application task link.<br/>")]
    [Interfaces.System.PublishedApplication("Wizard")]
    public class ApplicationTaskLink : Tag
    {
        [XmlAttribute("from", Mandatory = true)]
        public string From { get; set; }

        [XmlAttribute("to", Mandatory = true)]
        public string To { get; set; }
    }

}
