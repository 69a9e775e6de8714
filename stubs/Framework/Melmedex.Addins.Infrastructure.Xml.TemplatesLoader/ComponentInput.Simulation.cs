// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    public partial class ComponentInput
    {
        /// <summary>Transfer types the input also needs from the same source.</summary>
        public List<string> AdditionalPrerequisites { get; set; } = new List<string>();

        /// <summary>Sources the input shares with the system's other components.</summary>
        public List<string> CommonSources { get; set; } = new List<string>();
    }
}
