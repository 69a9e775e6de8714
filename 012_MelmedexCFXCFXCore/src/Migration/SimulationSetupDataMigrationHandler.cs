using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Persistence;

namespace Melmedex.CFX.CFXCore.Migration
{
    /// <summary>
    /// This handler tells the MigrationManager that the SimulationSetupData type is now MechanicalSetup since we are removing the MEchanicalSetup PE and DO.
    /// </summary>
    public class SimulationSetupDataMigrationHandler : MigrationHandlerBase
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of SimulationSetupDataMigrationHandler.
        /// </summary>
        /// <param name="name">Persistence entity name</param>
        /// <param name="scope">Persistence scope (usually OM or Scheme)</param>
        public SimulationSetupDataMigrationHandler(string name, PersistenceScope scope)
            : base(name, scope)
        {
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Adhere to the visitor interface and update the type as necessary
        /// </summary>
        public override bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
        {
            // Only the persisted type name changes, from SimulationSetupData to MechanicalSetup,
            // for the SimulationSetup entity, so older projects still load after the separate
            // component was removed.
            base.MigrationManager.SignalPersistedEntityTypeChanged("Melmedex.Simulation.Core.Addin:SimulationSetup", "SimulationSetupData", "MechanicalSetup");
            // Neither xmlStorage nor context is touched here; the rename signal is this visit's
            // only effect.
            return false;
        }

        #endregion  Public Methods
    }
}
