// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Addins;
using Melmedex.Core.Persistence;

namespace Melmedex.Addins.Infrastructure.Migration
{
    public abstract partial class AddinMigratorBase
    {
        /// <summary>The post steps, for an add-in that names its containers by container type.</summary>
        public void PostStepMigration(PersistenceContext context, PersistenceScope scope, PersistableAddinBase addin, string containerType)
        {
            PostStepMigration(context, scope, addin, (Melmedex.Core.DataModel.ProjectSystem.ContainerKey)null);
        }
    }
}
