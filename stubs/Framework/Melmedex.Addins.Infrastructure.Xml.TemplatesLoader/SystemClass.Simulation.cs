// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    public partial class SystemClass
    {
        /// <summary>The template of the system's last cell.</summary>
        public string LastCell { get { return Property("LastCell"); } }

        /// <summary>The toolbox group the system type is listed in ("Analysis Systems", ...).</summary>
        public string ToolboxGroup { get { return Property("ToolboxGroup") ?? string.Empty; } }

        /// <summary>The physics type a new system of the type starts with: its own, unless the template names another.</summary>
        public string DefaultPhysicsType { get { return Property("DefaultPhysicsType") ?? PhysicsType; } }
    }
}
