// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    public partial class SystemClass
    {
        /// <summary>The extra inputs of the system type, by component name.</summary>
        public Dictionary<string, List<ComponentInput>> AdditionalInputs { get; } = new Dictionary<string, List<ComponentInput>>();
    }
}
