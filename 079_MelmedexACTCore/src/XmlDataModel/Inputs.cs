/*
 * Maps an inputs tag whose children may be input groups or single inputs, mixed in one list typed
 * by their shared base.
 */
using System.Collections.Generic;

namespace Melmedex.ACT.Core.XmlDataModel
{
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Interfaces.System;

    [XmlTag("inputs")]
    public class Inputs : Tag
    {
        /// <summary>
        /// Each attribute names one accepted child tag type, so both kinds land in the same list.
        /// </summary>
        [XmlChildrenTags(typeof(InputGroup))]
        [XmlChildrenTags(typeof(Input))]
        public List<InputBase> InputCollection { get; set; }

        /// <summary>
        /// Gets or sets the parent of this entity.
        /// </summary>
        [XmlParentPropertyInfo]
        public object Parent { get; set; }

        public Inputs()
        {
            // Starts empty rather than null.
            InputCollection = new List<InputBase>();
        }
    }
}
