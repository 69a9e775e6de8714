// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>A step an add-in runs on its containers once an older project has been loaded.</summary>
    public partial interface IPostMigrationStep
    {
        void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey);
    }
}
