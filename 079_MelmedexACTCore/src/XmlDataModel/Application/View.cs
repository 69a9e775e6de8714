/*
 * Base for view tags, giving each one a mandatory name.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    public class View : Tag
    {
        [XmlAttribute("name", Mandatory = true)]
        public string Name { get; set; }
    }
}
