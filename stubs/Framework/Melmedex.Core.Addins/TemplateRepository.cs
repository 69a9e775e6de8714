// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Addins
{
    /// <summary>The component and system templates the add-ins register for the schematic's toolbox.</summary>
    public partial class TemplateRepository
    {
        public TemplateRepository()
        {
            ComponentTemplates = new Dictionary<string, ComponentTemplateRecord>();
            SystemTemplates = new Dictionary<string, SystemTemplateRecord>();
        }

        public Dictionary<string, ComponentTemplateRecord> ComponentTemplates { get; private set; }
        public Dictionary<string, SystemTemplateRecord> SystemTemplates { get; private set; }

        public ComponentTemplateRecord AddComponentTemplate(string name)
        {
            ComponentTemplateRecord record = new ComponentTemplateRecord(name);
            ComponentTemplates.Add(name, record);
            return record;
        }

        public SystemTemplateRecord AddSystemTemplate(string name)
        {
            SystemTemplateRecord record = new SystemTemplateRecord(name);
            SystemTemplates.Add(name, record);
            return record;
        }
    }
}
