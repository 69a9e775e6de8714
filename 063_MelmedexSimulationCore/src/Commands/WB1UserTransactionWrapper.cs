/*
 * Brackets work on a simulation connection: the constructor starts the simulation if it is not
 * running and calls UserTransaction(false), and an explicit Dispose calls UserTransaction(true)
 * and then syncs affected cell states of the MechanicalModel entity with Mechanical.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.Simulation.Core.Commands
{
    public class WB1UserTransactionWrapper : IDisposable
    {
        readonly IFullContext _context;
        readonly SimulationConnection _connection;
        bool _disposed;

        public WB1UserTransactionWrapper(IFullContext context, SimulationConnection connectionObject, bool bIsBatchMode, bool bRequireLicense, UpdateOptions updateOptions)
        {
            _disposed = false;

            // Start the simulation first so the UserTransaction(false) call below is made on a
            // running connection.
            if (!connectionObject.IsRunning())
            {
                ExternalProcessHandlers.StartSimulationAndOpenDatabaseWithSettings(context, connectionObject.Container.ContainerReference, bIsBatchMode, bRequireLicense, updateOptions);
            }

            _context = context;
            _connection = connectionObject;
            _connection.MechanicalApplicationApi.UserTransaction(false);
        }

        ~WB1UserTransactionWrapper()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to take this object off the finalization queue and prevent finalization code for this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the explicit Dispose path (disposing true) runs the closing UserTransaction(true)
        /// call and the model sync, while the finalizer path just marks the object disposed; any
        /// later call does nothing because _disposed is already set.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _connection.MechanicalApplicationApi.UserTransaction(true);
                    var helper = new DataSourceHelper(_context);

                    var model = helper.GetEntity(_connection.Container.ContainerReference, "MechanicalModel");
                    RefreshModel.SyncAffectedCellStateswithMechanical(_context, model);
                }
            }
            _disposed = true;
        }
    }
}
