/*
 * Top-level wizard definition built on BaseApplication. It adds a layout, a subcontext and flags
 * for navigation, persistence and hiding, and declares that at least one step is required.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    [PublishedApplication("Wizard")]
    [XmlTag("Wizard", Description = "Definition of a wizard.")]
    public class Wizard : Application.BaseApplication
    {
        #region Properties

        [XmlAttribute("layout")]
        public string Layout { get; set; }

        [XmlAttribute("subContext")]
        public string Subcontext { get; set; }

        [XmlAttribute("allowNavigation", DefaultValue = false)]
        public bool AllowNavigation { get; set; }

        [XmlAttribute("persistent", DefaultValue = false)]
        public bool Persistent { get; set; }

        /// <summary>
        /// Hidden is marked Public=false, unlike the other wizard attributes.
        /// </summary>
        [XmlAttribute("hidden", DefaultValue = false, Public = false)]
        public bool Hidden { get; set; }

        /// <summary>
        /// MinOccurence = 1 declares that a wizard needs at least one Step child.
        /// </summary>
        [XmlChildrenTags(typeof(Step), MinOccurence = 1)]
        public List<Step> Steps { get; set; }

        #endregion
    }
}
