/*
 * Describes where an object is placed: a mandatory object type, a location that defaults to
 * Definition, a name that defaults to "Default", and the element's text content.
 */
using System;
using System.ComponentModel;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Published to every application except Wizard.
    /// </summary>
    [PublishedApplication("All", ExcludedApplications = new string[] { "Wizard" })]
    [XmlTag("Target", Description="Target location for the object.")]
    public class Target : Tag
    {
        #region Properties

        [XmlAttribute("type", Mandatory = true)]
        public ObjectTypeEnum Type 
        {
            get;
            set;
        }

        [XmlAttribute("location", DefaultValue = ObjectLocationEnum.Definition)]
        public ObjectLocationEnum Location 
        {
            get;
            set;
        }

        [XmlAttribute("name", DefaultValue = "Default")]
        public string Name
        {
            get;
            set;
        }

        // Takes the element's inner text rather than an attribute value.
        [XmlContent()]
        public string Content 
        { 
            get; 
            set; 
        }

        #endregion
    }
}
