using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.Core.Addins;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.VistaTF.DataModel.Migration
{
    #pragma warning disable 618

    /// <summary>
    /// Migration class for the datamodel plug-in.
    /// </summary>
    class AddinMigrator : AddinMigratorBase
    {
        /// <summary>
        /// Registers all migration handlers of the datamodel plug-in with the migration manager of the given context.
        /// </summary>
        /// <param name="context">The load context whose migration manager the migration handlers are registered with.</param>
        public override void RegisterMigrationHandlers(AddinLoadContext context)
        {
            // The Setup handler is registered with the migration manager and also added as a
            // post-migration step. It is registered before the Solution handler, so it is also
            // listed first.
            Setup_R16_MigrationHandler setup_R16_MigrationHandler = new Setup_R16_MigrationHandler("Melmedex.VistaTF.DataModel.DataModelAddin:SetupHandler.17.0.0.0", "Migrate v15.0 and earlier Setup cells to v16.0");
            context.MigrationManager.RegisterMigrationHandler(setup_R16_MigrationHandler);
            this.MigrationHandlers.Add((IPostMigrationStep)setup_R16_MigrationHandler);

            // The Solution handler is registered the same way. Its name and description name a
            // different release target from the Setup handler.
            Solution_R16_MigrationHandler solution_R16_MigrationHandler = new Solution_R16_MigrationHandler("Melmedex.VistaTF.DataModel.DataModelAddin:Solution.16.0.0.1", "Migrate v16.0 and earlier Solution cells to v16.0.0.1");
            context.MigrationManager.RegisterMigrationHandler(solution_R16_MigrationHandler);
            this.MigrationHandlers.Add((IPostMigrationStep)solution_R16_MigrationHandler);
        }
    }
}
