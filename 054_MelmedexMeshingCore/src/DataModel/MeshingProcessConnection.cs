/*
 * Bundles a remoting connection to the application, a simulation helper and a set of event
 * handlers for one meshing process. The constructor registers non-null handlers in the shared
 * Addin.StaticHelper list. Dispose tears down the handlers and the connection and removes the
 * handlers from that list, so the shared list stays in step with live connections.
 */
using System;

using Melviren.IPC.Remoting.Server;

using Melmedex.Meshing.Core.Commands;

namespace Melmedex.Meshing.Core.DataModel
{
    /// <summary>
    /// Owns the remote connection and the event handlers, and disposes both; melvirenHelper is only
    /// held, never disposed here.
    /// </summary>
    public class MeshingProcessConnection : IDisposable
    {
        public MeshingProcessConnection(
            ServerToClientConnection addinToApplicationConnection,
            ISimulationHelperWrapper mechanicalApplicationApi,
            SimulationEventHandlers applicationToAddinEventHandlers)
        {
            AddinToApplicationConnection = addinToApplicationConnection;
            melvirenHelper = mechanicalApplicationApi;
            ApplicationToAddinEventHandlers = applicationToAddinEventHandlers;
            // Handlers are optional; a null value is stored but never added to the shared list.
            if (ApplicationToAddinEventHandlers != null)
            {
                Addin.StaticHelper.ApplicationToAddinEventHandlers.Add(ApplicationToAddinEventHandlers);
            }
        }

        public ServerToClientConnection AddinToApplicationConnection { get; private set; }

        public ISimulationHelperWrapper melvirenHelper { get; private set; }

        public SimulationEventHandlers ApplicationToAddinEventHandlers { get; private set; }

        #region IDisposable Members

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The disposed flag makes repeated Dispose calls do nothing after the first.
            if (disposing && !disposed)
            {
                if (ApplicationToAddinEventHandlers != null)
                {
                    ApplicationToAddinEventHandlers.Dispose();
                }
                // The connection is not null-checked here or in the constructor, so it must be
                // supplied.
                AddinToApplicationConnection.Dispose();
                if (Addin.StaticHelper.ApplicationToAddinEventHandlers.Contains(ApplicationToAddinEventHandlers))
                {
                    Addin.StaticHelper.ApplicationToAddinEventHandlers.Remove(ApplicationToAddinEventHandlers);
                }
            }

            disposed = true;
        }

        #endregion
    }
}
