/*
 * Defines one wizard step: its component data and styles, an optional context, a help file, a
 * description, a layout and an enabled flag. It also holds four callbacks, each typed with
 * IWizardStep.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.Wizard;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Wizard definition.
    /// </summary>
    [PublishedApplication("Wizard")]
    [SimEntity("Step", Public=true, Description="Definition of a step of a wizard.")]
    public class Step : SimEntity
    {
        /// <summary>
        /// XmlChildrenTags is given no type argument here, unlike the lists in other classes that
        /// name their child types explicitly.
        /// </summary>
        [XmlChildrenTags()]
        public List<ComponentData> ComponentDatas
        {
            get;
            set;
        }

        [XmlChildrenTags()]
        public List<ComponentStyle> ComponentStyles 
        {
            get;
            set;
        }

        /// <summary>
        /// The new keyword hides an inherited Context member, so code that holds a Step through its
        /// base type sees the base member, not this one.
        /// </summary>
        [XmlAttribute("Context", Mandatory = false)]
        public new string Context
        {
            get;
            set;
        }

        [XmlAttribute("helpFile")]
        public string HelpFile
        {
            get;
            set;
        }

        /// <summary>
        /// This also hides an inherited member. Description is declared as a child tag rather than
        /// an attribute, and is published only to the Wizard application.
        /// </summary>
        [PublishedApplication("Wizard")]
        [XmlTag("Description")]
        public new string Description
        {
            get;
            set;
        }

        [XmlAttribute("Layout")]
        public string Layout
        {
            get;
            set;
        }

        /// <summary>
        /// The declared default is true, so a step counts as enabled unless the attribute says
        /// otherwise.
        /// </summary>
        [XmlAttribute("Enabled", DefaultValue = true)]
        public bool Enabled
        {
            get;
            set;
        }

        [XmlTagCallback("onrefresh", CallbackType = typeof(ActionCallback<IWizardStep>))]
        public Callback Refresh
        {
            get;
            set;
        }

        [XmlTagCallback("onupdate", CallbackType = typeof(ActionCallback<IWizardStep>))]
        public Callback Update
        {
            get;
            set;
        }

        [XmlTagCallback("onreset", CallbackType = typeof(ActionCallback<IWizardStep>))]
        public Callback Reset
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the other three step callbacks, oncreate is marked Public=false.
        /// </summary>
        [XmlTagCallback("oncreate", CallbackType = typeof(ActionCallback<IWizardStep>), Public=false)]
        public Callback Create
        {
            get;
            set;
        }
    }
}
