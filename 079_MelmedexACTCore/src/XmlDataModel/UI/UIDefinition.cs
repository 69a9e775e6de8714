using System.Collections.Generic;

using Melmedex.ACT.Interfaces.System;

using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.UI
{
    /// <summary>
    /// This class holds all the layoutsfor the UI of a wizard.
    /// This is the top item for a wizard layout definition.
    /// </summary>
    [PublishedApplication("Wizard")]
    [XmlTag("UIDefinition", Description = "Definition of a set of layouts that can be used for wizards.")]
    public class UIDefinition : Tag
    {
        /// <summary>
        /// List of layouts available to use for a wizard looking.
        /// </summary>
        [XmlChildrenTags]
        public List<Layout> Layouts { get; set; }

        /// <summary>
        /// List of the component type definition for this layout panel definitions.
        /// </summary>
        [XmlChildrenTags]
        public List<ComponentDefinition> ComponentDefinitions { get; set; }
    }
}
