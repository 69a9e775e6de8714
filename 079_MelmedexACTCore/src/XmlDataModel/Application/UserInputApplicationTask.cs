/*
 * UserInputTask tag that ties a task to a panel through a mandatory panel name attribute.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    [XmlTag("UserInputTask", Description = "Definition of a new user input task.<br/>")]
    [Interfaces.System.PublishedApplication("Wizard")]
    public class UserInputApplicationTask : BaseTaskTag
    {
        [XmlAttribute("panel", Mandatory = true)]
        public string Panel { get; set; }

        /// <summary>
        /// At least one datamodel child is required, so a user input task must name a data model.
        /// </summary>
        [XmlChildrenTags(typeof(DataModelInOut), Mandatory = true, MinOccurence = 1)]
        public System.Collections.Generic.List<DataModelInOut> DataModels { get; set; }

    }
}
