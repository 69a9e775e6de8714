using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Definition of simulation sampling
    /// </summary>
    [SimEntity("Sampling", Public = true, Description = "DesignXplorer Sampling")]
    public class Sampling : DesignExplorer
    {
        /// <summary>
        /// Is a custom table
        /// </summary>
        /// <value><c>true</c> if [custom table]; otherwise, <c>false</c>.</value>
        [XmlAttribute("CustomTable", DefaultValue = false, DataDefinition = true)]
        public bool CustomTable { get; set; }
    }
}
