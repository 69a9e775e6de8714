using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Defines a base class for <see cref="InputFile"/> and <see cref="OutputFile"/>
    /// </summary>
    public class File : Tag
    {
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [XmlAttribute("name", Mandatory = true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the file.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [XmlAttribute("id", Mandatory = true)]
        public string Id { get; set; }
    }
}
