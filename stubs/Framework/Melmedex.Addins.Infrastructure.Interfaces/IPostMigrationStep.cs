// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>A migration step that runs after an older project's containers are loaded.</summary>
    public interface IPostMigrationStep
    {
        void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey);
    }
}
