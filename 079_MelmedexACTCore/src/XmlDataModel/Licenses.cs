namespace Melmedex.ACT.Core.XmlDataModel
{
    using System.Collections.Generic;
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Interfaces.System;

    /// <summary>
    /// List of required licenses.
    /// </summary>
    [PublishedApplication("All")]
    [XmlTag("Licenses", Public=false)]
    public class Licenses : Tag
    {
        /// <summary>
        /// Stores the list of licenses required by the extension.
        /// </summary>
        [XmlChildrenTags]
        public List<License> LicenseCollection { get; set; }
    }
}
