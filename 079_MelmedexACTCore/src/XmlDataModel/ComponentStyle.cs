using System;
using System.Collections.Generic;

using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// This class defines a style to be used for a title in the UI.
    /// The name of the title corresponds to the name of the definition.
    /// The style is given as a list of attribute/value.
    /// </summary>
    [PublishedApplication("Wizard")]
    [XmlTag("ComponentStyle", Description = "Definition of the style of a component.")]
    public class ComponentStyle : Tag
    {
        /// <summary>
        /// Constructor. Initialize style dictionary
        /// </summary>
        public ComponentStyle()
            : base()
        {
            // The dictionary is created here so attribute/value pairs read from the XML can be
            // added without a null check.
            Styles = new Dictionary<string,string>();
        }

        /// <summary>
        /// Component name for this style.
        /// </summary>
        [XmlAttribute("component", Mandatory = true)]
        public String ComponentName { get; set; }

        /// <summary>
        /// Filter of components in parent's children (using xpath for description of component in parents).
        /// Empty filter means all the children (so this style correspond to a style to apply to all children
        /// with the correct type).
        /// </summary>
        [XmlAttribute("filter", DefaultValue = "")]
        public String Filter { get; set; }

        /// <summary>
        /// Dictionary of style attributes and values corresponding to this title definition.
        /// </summary>
        [XmlDefault]
        public Dictionary<String, String> Styles { get; set; }
    }
}
