using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Definition of the platform specific path of a program.
    /// </summary>
    [XmlTag("platform")]
    public class Platform : Tag
    {
        /// <summary>
        /// Gets or sets the name of the platform.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [XmlAttribute("name", Mandatory = true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the path of the program on the platform.
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        [XmlAttribute("path", Mandatory = true)]
        public string Path { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Platform" /> class.
        /// </summary>
        public Platform()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Platform" /> class.
        /// </summary>
        /// <param name="name">The name of the platform.</param>
        /// <param name="path">The path of the program.</param>
        public Platform(string name, string path)
        {
            // Neither value is checked here. Name and Path are marked mandatory only for parsing,
            // so this constructor accepts null or empty values.
            Name = name;
            // Path is stored exactly as given, with no normalisation of separators or relative
            // parts.
            Path = path;
        }
    }
}
