using System.Collections.Generic;
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Definition of a program run by an rsm job.
    /// </summary>
    [XmlTag("program")]
    public class Program : Tag
    {
        /// <summary>
        /// Gets or sets the arguments of the program.
        /// </summary>
        /// <value>
        /// The arguments.
        /// </value>
        [XmlChildrenTags(typeof(Argument))]
        public List<Argument> Arguments { get; set; }

        /// <summary>
        /// Gets or sets the platforms on which the program can run.
        /// </summary>
        /// <value>
        /// The platforms.
        /// </value>
        [XmlChildrenTags(typeof(Platform), MinOccurence = 1, Mandatory = true)]
        public List<Platform> Platforms { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Program" /> class.
        /// </summary>
        public Program()
        {
            // Arguments are optional, so a program without any keeps an empty list instead of
            // null.
            Arguments = new List<Argument>();
            // Starts empty even though at least one platform is required. The empty list stays
            // until the children are read, and that minimum is enforced by the attribute, not
            // here.
            Platforms = new List<Platform>();
        }
    }
}
