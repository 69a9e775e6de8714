/*
 * Maps an outputs tag to a flat list of output children, with no grouping level like the one
 * inputs have.
 */
namespace Melmedex.ACT.Core.XmlDataModel
{
    using System.Collections.Generic;
    using Melmedex.ACT.Core.Attributes;

    [XmlTag("outputs")]
    public class Outputs : Tag
    {
        [XmlChildrenTags(typeof(Output))]
        public List<Output> OutputCollection { get; set; }

        /// <summary>
        /// Gets or sets the parent of this entity.
        /// </summary>
        [XmlParentPropertyInfo]
        public object Parent { get; set; }

        public Outputs()
        {
            // Starts empty, so a new instance never holds a null list.
            OutputCollection = new List<Output>();
        }
    }
}
