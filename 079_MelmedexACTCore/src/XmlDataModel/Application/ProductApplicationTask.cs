/*
 * ProductTask tag naming a product and optionally listing datamodel references.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    [Interfaces.System.PublishedApplication("Wizard")]
    [XmlTag("ProductTask", Description = "Definition of a new product task.<br/>")]
    public class ProductApplicationTask : BaseTaskTag
    {
        [XmlAttribute("product", Mandatory = true)]
        public string Product { get; set; }

        /// <summary>
        /// Zero occurrences are allowed, unlike a user input task, which needs at least one.
        /// </summary>
        [XmlChildrenTags(typeof(DataModelInOut), Mandatory = false, MinOccurence = 0)]
        public System.Collections.Generic.List<DataModelInOut> DataModels { get; set; }
    }
}
