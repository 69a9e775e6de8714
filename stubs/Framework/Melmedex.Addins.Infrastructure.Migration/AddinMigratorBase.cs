// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>An add-in's migration handlers: registered at load, their post steps run after a project loads.</summary>
    public abstract partial class AddinMigratorBase
    {
        protected AddinMigratorBase()
        {
            MigrationHandlers = new List<MigrationHandler>();
        }

        protected List<MigrationHandler> MigrationHandlers { get; private set; }

        public abstract void RegisterMigrationHandlers(AddinLoadContext context);

        public void PostStepMigration(PersistenceContext context, PersistenceScope scope, PersistableAddinBase addin, ContainerKey containerKey)
        {
            foreach (MigrationHandler handler in MigrationHandlers)
            {
                IPostMigrationStep step = handler as IPostMigrationStep;
                if (step != null)
                    step.Migrate(context, scope, addin, containerKey);
            }
        }
    }
}
