// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Interfaces;
using System.Linq;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>Gives each container of the type its solve settings entity (made by the factory) where it has none.</summary>
    public partial class ComponentSolveSettingsMigrationHandler : MigrationHandler, IPostMigrationStep
    {
        public ComponentSolveSettingsMigrationHandler(string name, string entityName, string containerType, ComponentSolveSettingsEntityFactory factory)
            : base(name)
        {
            EntityName = entityName;
            ContainerType = containerType;
            Factory = factory;
        }

        public string EntityName { get; private set; }
        public string ContainerType { get; private set; }
        public ComponentSolveSettingsEntityFactory Factory { get; private set; }

        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            foreach (DataContainerReference reference in context.Project.GetContainersByType(ContainerType))
            {
                DataObjectContainer container = context.Project.GetContainerObject(reference, containerKey);
                if (!container.GetDataObjectsByType<ComponentSolveSettingsEntity>().Any()) Factory.Create(EntityName, container);
            }
        }
    }
}
