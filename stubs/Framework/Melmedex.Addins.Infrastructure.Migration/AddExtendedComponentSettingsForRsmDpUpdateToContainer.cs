// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Interfaces;
using System.Linq;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>Gives each container of the type its settings for design point updates through the remote solve manager where it has none.</summary>
    public partial class AddExtendedComponentSettingsForRsmDpUpdateToContainer : IPostMigrationStep
    {
        public AddExtendedComponentSettingsForRsmDpUpdateToContainer(string containerType) { ContainerType = containerType; }

        public string ContainerType { get; private set; }

        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            foreach (DataContainerReference reference in context.Project.GetContainersByType(ContainerType))
            {
                DataObjectContainer container = context.Project.GetContainerObject(reference, containerKey);
                if (!container.GetDataObjectsByType<ExtendedComponentSettingsForRsmDpUpdate>().Any()) ExtendedComponentSettingsForRsmDpUpdateHelpers.CreateNewInstance(container);
            }
        }
    }
}
