using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Definition of an argument of a program.
    /// </summary>
    [XmlTag("argument")]
    public class Argument : Tag
    {
        /// <summary>
        /// Gets or sets the name of the argument.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value of the argument.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [XmlAttribute("value")]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the separator between the name and the value.
        /// </summary>
        /// <value>
        /// The separator.
        /// </value>
        [XmlAttribute("separator")]
        public string Separator { get; set; }
    }
}
