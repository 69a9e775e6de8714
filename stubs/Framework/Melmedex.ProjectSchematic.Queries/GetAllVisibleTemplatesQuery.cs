// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Framework;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The system templates the toolbox shows, as entities with their DisplayName.</summary>
    public static partial class GetAllVisibleTemplatesQuery
    {
        public static ReadOnlyCollection<DataReference> InvokeAndWait()
        {
            Session session = Session.Current;
            DataObjectContainer container = session.Project.TemplateEntities;
            // A project that was emptied (replaced) has lost the container: it gets a new one.
            if (container.ContainerReference != null && !session.Project.GetContainers().Contains(container.ContainerReference))
                container = session.Project.TemplateEntities = new DataObjectContainer("SystemTemplates");
            if (container.ContainerReference == null) session.Project.AddContainer(container, "SystemTemplates", "systemtemplates");
            foreach (var record in session.TemplateRepository.SystemTemplates.Values)
                if (!container.GetAllDataObjects().OfType<SystemTemplateEntity>().Any(t => t.DisplayName == record.DisplayName))
                    new SystemTemplateEntity(record.DisplayName, container);
            return new ReadOnlyCollection<DataReference>(container.GetAllDataObjects().Select(t => t.GetDataReference()).ToList());
        }
    }

    /// <summary>A system template as an entity of the project.</summary>
    [DataEntity("SystemTemplate")]
    public partial class SystemTemplateEntity : DataObject
    {
        public SystemTemplateEntity(string displayName, DataObjectContainer container) : base("SystemTemplate", container) { DisplayName = displayName; }

        [Spec]
        public string DisplayName;
    }
}
