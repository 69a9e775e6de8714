// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>An add-in's migration handlers: registered at load, their post steps run after an older project loads.</summary>
    public abstract partial class AddinMigratorBase
    {
        protected AddinMigratorBase() { MigrationHandlers = new List<object>(); }

        /// <summary>Migration handlers and post-migration steps, in the order they run.</summary>
        protected List<object> MigrationHandlers { get; private set; }

        public abstract void RegisterMigrationHandlers(AddinLoadContext context);

        public void PostStepMigration(PersistenceContext context, PersistenceScope scope, PersistableAddinBase addin, ContainerKey containerKey)
        {
            foreach (IPostMigrationStep step in MigrationHandlers.OfType<IPostMigrationStep>().ToList())
                step.Migrate(context, scope, addin, containerKey);
        }

        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase addin, ContainerKey containerKey)
        {
            PostStepMigration(context, scope, addin, containerKey);
        }
    }
}
