// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Addins
{
    /// <summary>The component and system templates the add-ins register for the schematic's toolbox.</summary>
    public partial class TemplateRepository
    {
        public TemplateRepository()
        {
            ComponentTemplates = new TemplateRecords<ComponentTemplateRecord>();
            SystemTemplates = new TemplateRecords<SystemTemplateRecord>();
        }

        public TemplateRecords<ComponentTemplateRecord> ComponentTemplates { get; private set; }
        public TemplateRecords<SystemTemplateRecord> SystemTemplates { get; private set; }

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
