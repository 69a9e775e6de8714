// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>An add-in's migration: the handlers it registers and the steps it runs after loading.</summary>
    public abstract partial class AddinMigratorBase
    {
        protected AddinMigratorBase() { MigrationHandlers = new List<IPostMigrationStep>(); }

        protected List<IPostMigrationStep> MigrationHandlers { get; private set; }

        public abstract void RegisterMigrationHandlers(AddinLoadContext context);

        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            foreach (IPostMigrationStep step in MigrationHandlers) step.Migrate(context, scope, persistableAddin, containerKey);
        }
    }
}
