using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using System;
using System.ComponentModel;
using System.IO.Compression;
using System.Security.Permissions;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Class for locking the simulation editor
    /// </summary>
    public class EditorLocker : IDisposable
    {
        private SimulationConnection connection;
        private bool disposed;

        /// <summary>
        /// Constructor for the EditorLocker class.
        /// This object protects the editor from further changes
        /// </summary>
        /// <param name="context">a context</param>
        /// <param name="container">Reference.  Container.</param>
        /// <returns>locker object.  As long as the lifetime exists, do not permit any changes to the underlying simulation</returns>
        public EditorLocker(IProtectedContext context, DataContainerReference container)
        {
            disposed = false;

            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference connObject = helper.GetEntity(container, "SimulationConnection");

            // If this lookup throws, LockEditor is never reached and no guard is returned.
            connection = Addin.GetSimulationConnectionObject(context, connObject);

            // lock out editor.
            // Not sure if we need a Command to lock, perhaps since it's essentially
            // only a boolean, just lock it.
            connection.LockEditor();
        }

        /// <summary>
        /// Class destructor
        /// </summary>
        ~EditorLocker()
        {
            // Passes false, so finalization never unlocks the editor; only an explicit Dispose
            // releases the lock taken in the constructor.
            Dispose(false);
        }

        /// <summary>
        /// Dispose this object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closes this object, releasing read/write locks
        /// </summary>
        /// <param name="disposing">is the object disposed</param>
        void Dispose(bool disposing)
        {
            // The unlock runs only on the first explicit Dispose, so repeated Dispose calls never
            // call UnlockEditor twice.
            if (disposing && !disposed)
            {
                connection.UnlockEditor();
            }

            // Set on both paths, so after any dispose a later call does nothing.
            disposed = true;
        }
    }
}
