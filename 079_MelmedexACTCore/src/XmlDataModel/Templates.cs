/*
 * Container for control template children under a Templates element, with no child tag type named
 * in the attribute.
 */
using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    [XmlTag("Templates")]
    public class Templates : Tag
    {
        #region Properties

        [XmlChildrenTags()]
        public List<ControlTemplate> ControlTemplates 
        {
            get; 
            set; 
        }

        #endregion // Properties
    }
}
