using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// General section to store all user object definitions.
    /// </summary>
    [XmlTag("simdata",
    Description = "General section to store all user object definitions.")]
    [PublishedApplication("All", ExcludedApplications = new string[] { "Wizard" })]
    public class SimData : Tag
    {
        /// <summary>
        /// Gets or Sets the list of context this data implements.
        /// </summary>
        /// <remarks>
        /// This is deprecated. An empty context represent an context agnostic data.
        /// </remarks>
        /// <value>
        /// The contexts.
        /// </value>
        [XmlAttribute("context", Mandatory = true, MultipleValue = true)]
        public string[] Contexts
        {
            // The attribute is marked mandatory yet an empty list is allowed, and an empty list
            // means the data applies in every context.
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets the list of named simulation enties defined in that sim data.
        /// </summary>
        /// <value>
        /// The simulation entities.
        /// </value>
        [XmlChildrenTags(typeof(ExtensionObject))]
        [XmlChildrenTags(typeof(Result))]
        [XmlChildrenTags(typeof(Load))]
        [XmlChildrenTags(typeof(Sampling))]
        [XmlChildrenTags(typeof(Step))]
        [XmlChildrenTags(typeof(Object))]
        [XmlChildrenTags(typeof(Optimizer))]
        [XmlChildrenTags(typeof(Solver))]
        [XmlChildrenTags(typeof(Geometry))]
        public List<SimEntity> SimEntities
        {
            // Each XmlChildrenTags attribute maps one child element type into this list, so a new
            // SimEntity subclass is only read here once it is listed.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a udfs.
        /// </summary>
        /// <value>
        /// The udfs.
        /// </value>
        [XmlChildrenTags(typeof(Udf))]
        public List<Udf> Udfs
        {
            // Udf elements go into their own list rather than into SimEntities, because Udf
            // derives from Tag and not from SimEntity.
            get;
            set;
        }
    }
}
