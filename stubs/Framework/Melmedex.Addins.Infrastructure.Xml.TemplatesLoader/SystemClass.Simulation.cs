// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    public partial class SystemClass
    {
        /// <summary>A system type given in full, its named properties among them.</summary>
        public SystemClass(string id, string caption, string analysisTypeString, string physicsType, string[] solvers,
            string templateName, string image, bool isVisible, bool isBeta, string description, Dictionary<string, string> properties,
            bool isUserDefined, string category)
            : this(id, caption, analysisTypeString, physicsType, solvers, templateName, image, isBeta, description, properties)
        {
        }

        /// <summary>The template of the system's last cell.</summary>
        public string LastCell { get { return Property("LastCell"); } }

        /// <summary>The toolbox group the system type is listed in ("Analysis Systems", ...).</summary>
        public string ToolboxGroup { get { return Property("ToolboxGroup") ?? string.Empty; } }

        /// <summary>The physics type a new system of the type starts with: its own, unless the template names another.</summary>
        public string DefaultPhysicsType { get { return Property("DefaultPhysicsType") ?? PhysicsType; } }
    }
}
