// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    public partial class SystemClass
    {
        /// <summary>Sets (or adds) the named property.</summary>
        public void ChangeProperty(string name, string value)
        {
            properties[name] = value;
        }

        /// <summary>The system type of a template: its name as the id, its system type as the analysis type, its first physics.</summary>
        public static explicit operator SystemClass(Melmedex.Core.Addins.SystemTemplateRecord record)
        {
            string physics = record.Physics != null && record.Physics.Length > 0 ? record.Physics[0] : null;
            return new SystemClass(record.Name, record.DefaultSystemName ?? record.Name, record.SystemType, physics, null,
                record.Name, record.Image, false, null, null);
        }
    }
}
