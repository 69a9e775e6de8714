/*
 * Holds a simulation connection's editor locked for the lifetime of an instance: the constructor
 * finds the container's SimulationConnection entity and locks its editor, and Dispose unlocks it,
 * so a using block brackets the locked work.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Meshing.Core.Commands;
using Melmedex.Meshing.Core.DataModel;
using System;

namespace Melmedex.Meshing.Core
{    
   public class EditorLocker : IDisposable
    {
        SimulationConnection connection;        
        bool disposed;

        public EditorLocker(IProtectedContext context, DataContainerReference container)
        {
            disposed = false;
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference dmodel = helper.GetEntity(container, "SimulationConnection");
            connection = Addin.GetSimulationConnectionObject(context, dmodel);
            connection.LockEditor();  
        }

        ~EditorLocker()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool disposing)
        {
            // Only an explicit Dispose unlocks, and only once; the finalizer path just marks the
            // instance disposed without touching the connection.
            if (disposing && !disposed)
            {
                connection.UnlockEditor();
            }
            disposed = true;
        }
    }
}
