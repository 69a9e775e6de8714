/*
 * DataModel tag declaring a named data model, an optional icon, and the UserObject tags it
 * contains.
 */
using Melmedex.ACT.Core.Attributes;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    [Interfaces.System.PublishedApplication("Wizard")]
    [XmlTag("DataModel", Description = "Definition of a new data model.<br/>")]
    public class DataModel : Tag
    {
        [XmlAttribute("name", Mandatory = true)]
        public string Name { get; set; }

        [XmlAttribute("icon", Mandatory = false)]
        public string Icon { get; set; }

        /// <summary>
        /// Only UserObject child tags are accepted.
        /// </summary>
        [XmlChildrenTags(typeof(UserObject))]
        public List<UserObject> UserObjects { get; set; }
    }
}
