/*
 * XML Workflow tag of an application. Its task list accepts three task tag kinds (user input,
 * product and user-defined) through their shared BaseTaskTag type. Its link list holds Link tags.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    /// <summary>
    /// Definition of a new application workflow.<br/>
    /// </summary>
    [Interfaces.System.PublishedApplication("Wizard")]
    [XmlTag("Workflow", Description = "Definition of a new application workflow.<br/>")]
    public class ApplicationWorkflow : Tag
    {
        [XmlChildrenTags(typeof(UserInputApplicationTask))]
        [XmlChildrenTags(typeof(ProductApplicationTask))]
        [XmlChildrenTags(typeof(UserDefinedTask))]
        public System.Collections.Generic.List<BaseTaskTag> Tasks { get; set; }

        [XmlChildrenTags(typeof(ApplicationTaskLink))]
        public System.Collections.Generic.List<ApplicationTaskLink> Links { get; set; }
    }
}
