// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    /// <summary>A system type of the templates file: its identity and its named properties.</summary>
    public partial class SystemClass
    {
        private readonly Dictionary<string, string> properties;

        public SystemClass(string id, string caption, string analysisTypeString, string physicsType, string[] solvers,
            string templateName, string image, bool isBeta, string description, Dictionary<string, string> properties)
        {
            Id = id;
            Caption = caption;
            AnalysisTypeString = analysisTypeString;
            PhysicsType = physicsType;
            Solvers = solvers ?? new string[0];
            this.properties = properties ?? new Dictionary<string, string>();
        }

        /// <summary>A system template as the templates file gives it, by its name.</summary>
        public SystemClass(string id) : this(id, null, null, null, null, null, null, false, null, null)
        {
        }

        public string Id { get; private set; }
        public string Caption { get; private set; }
        public string AnalysisTypeString { get; private set; }
        public string PhysicsType { get; private set; }
        public string[] Solvers { get; private set; }

        /// <summary>The named property, null where the system type has none.</summary>
        public string Property(string name)
        {
            string value;
            properties.TryGetValue(name, out value);
            return value;
        }
    }
}
