/*
 * View tag that binds a mandatory component name to a list of StandardAction child tags, each of
 * which has its own id, name and caption.
 */
using Melmedex.ACT.Core.Attributes;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    [XmlTag("ActionsView", Description = "Associated the data model to prdefined components.")]
    [Interfaces.System.PublishedApplication("Wizard")]
    public class ActionsView : View
    {
        [XmlAttribute("component", Mandatory = true)]
        public string Component { get; set; }

        [XmlChildrenTags()]
        public List<StandardAction> Actions { get; set; }
    }
}
