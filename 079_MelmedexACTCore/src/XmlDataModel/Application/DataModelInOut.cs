/*
 * Lower-case datamodel tag that only names a data model. Product and user input task tags list it.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    [XmlTag("datamodel", Description = "")]
    public class DataModelInOut : Tag
    {
        [XmlAttribute("name", Mandatory = true)]
        public string Name { get; set; }
    }
}
