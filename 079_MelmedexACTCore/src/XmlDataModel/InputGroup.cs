/*
 * Maps an inputgroup tag holding nested input tags; each new group starts with an empty input list
 * and reports itself as a group.
 */
namespace Melmedex.ACT.Core.XmlDataModel
{
    using System.Collections.Generic;
    using Melmedex.ACT.Core.Attributes;

    [XmlTag("inputgroup")]
    public class InputGroup : InputBase
    {

        [XmlChildrenTags(typeof(Input))]
        public List<Input> InputCollection { get; set; }

        /// <summary>
        /// Gets or sets the parent of this entity.
        /// </summary>
        [XmlParentPropertyInfo]
        public object Parent { get; set; }

        public InputGroup()
        {
            InputCollection = new List<Input>();
            // The protected flag set here is what IsGroup returns, letting callers tell groups
            // from single inputs.
            _isGroup = true;
        }
    }
}
