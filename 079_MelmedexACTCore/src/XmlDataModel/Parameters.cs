using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Definition of an collection of <see cref="Parameter"/> for a physics user definition
    /// </summary>
    [XmlTag("parameters")]
    public class Parameters : Tag
    {
        /// <summary>
        /// Gets or sets the parameter collection.
        /// </summary>
        /// <value>The Parameter Collection.</value>
        [XmlChildrenTags(typeof(Parameter))]
        public List<Parameter> ParameterCollection { get; set; }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>The parent.</value>
        [XmlParentPropertyInfo]
        public Object Parent { get; set; }

    }
}
