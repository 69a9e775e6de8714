using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.XmlDataModel.UI
{
    /// <summary>
    /// Definition of a new panel layout.
    /// The layout can be used for a wizard.
    /// </summary>
    [XmlTag("Layout", Description = "Definition of a new panel layout.<br/>The layout can be used for a wizard.")]
    [PublishedApplication("Wizard")]
    public class Layout : Tag
    {
        /// <summary>
        /// Starts with an empty list so children can be added without a null check.
        /// </summary>
        public Layout()
        {
            Components = new List<Component>();
        }

        /// <summary>
        /// The name of the layout.
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// Collection of Components.
        /// </summary>
        [XmlChildrenTags(typeof(Component))]
        [XmlChildrenTags(typeof(PanelComponent))]
        public List<Component> Components { get; set; }
    }
}
