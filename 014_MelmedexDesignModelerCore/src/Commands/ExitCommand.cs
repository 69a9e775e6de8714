/*
 * Shuts down a running geometry editor session for a geometry container and then resets the
 * session state kept for it. Exit resolves the container's geometry data object and reads its
 * running flag and Guid under a container read lock. If the editor is running, it checks that the
 * editor is not busy and looks up the connection object by that Guid. It then calls ExitAndWait
 * inside a using block on ExitCommandDisposer. The disposer flags the connection as exiting, and
 * on dispose it resets the connection's status and clears two project properties under a write
 * lock.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.Core.Locale;
using Melmedex.DesignModeler.Core.DataModel;

using Message = Melmedex.Core.Locale.Message;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// <para>Exit command shuts down the running session of the Geometry Editor.
    /// Before shuting down, the geometry is brought up-to-date generates the editor saves its 
    /// database.</para>
    /// <para>The editor session can not be closed if it is busy in generating features or 
    /// seeking user's input. In such situations, this command throws an
    /// ApplicationBusyException exception.</para>
    /// </summary>
    [Command("Exit", Namespace = "DesignModeler", Exposure = ExposureLevel.Hidden)]
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Exit")]
    public class Exit : ICommand
    {
        #region Command Parameters

        /// <summary>
        /// The Geometry Container data reference
        /// </summary>
        [Parameter]
        public DataContainerReference GeometryContainer;

        #endregion Command Parameters

        public void Execute(IFullContext context)
        {
            DataReference geomDataReference = Addin.GetDataReferenceFromContainer(
                                                containerReference: GeometryContainer,
                                                entityType:  "Geometry",
                                                context:         context
                                                );

            GeometryDataObject geomDataObj = context.Project.Bind<GeometryDataObject>(geomDataReference);
            var bIsGDMAppOpen = false;
            var appGUID = Guid.Empty;
            // Both values are copied to locals inside the read lock so they come from one
            // consistent read, and the lock is released before the long-running exit call.
            using (((IReadLockContainer)context).ContainerReadLock(GeometryContainer))
            {
                bIsGDMAppOpen = geomDataObj.IsRunning;
                appGUID = new Guid(geomDataObj.Guid);
            }

            if (bIsGDMAppOpen)
            {
                // Runs before the disposer is created, so a busy editor aborts the command with no
                // flag set and no properties cleared.
                Addin.throwExceptionIfGeometryAppBusy(context, geomDataReference);

                GeometryApplicationConnectionObject connectionObject = null;

                // If no connection is registered for this Guid, connectionObject stays null; the
                // disposer checks for null before touching it.
                Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(appGUID, out connectionObject);

                // The using block makes Dispose run even if ExitAndWait throws, so the exiting
                // flag is always reset and the properties are always cleared.
                using (var disposer = new ExitCommandDisposer(context, connectionObject, geomDataReference))
                {
                geomDataObj.GeometryEditor.ExitAndWait();
            }
        }
        }
    }

    /// <summary>
    /// The connection is flagged as exiting from construction until Dispose.
    /// </summary>
    internal class ExitCommandDisposer : IDisposable
    {
        private GeometryApplicationConnectionObject _connectionObject;
        private DataReference                       _geomDataObjRef;
        private IFullContext                        _context;

        public ExitCommandDisposer(IFullContext                   context, 
                                   GeometryApplicationConnectionObject connectionObject,
                                   DataReference                      geometryDataObjectRef)
        {
            _context        = context;
            _geomDataObjRef = geometryDataObjectRef;
            _connectionObject = connectionObject;
            if( _connectionObject != null )
                _connectionObject.IsExitCommandBeingExecuted = true;
        }

        public void Dispose()
        {
            if( _connectionObject != null )
                _connectionObject.ResetGeometryEditorStatusData();

            // Locks the container that owns the reference, because SetProperty writes to the
            // project data.
            using (((IWriteLockContainer)_context).ContainerWriteLock(_geomDataObjRef.Container))
            {
                _context.Project.SetProperty(_geomDataObjRef, "TemporaryPlugInName", "");
                _context.Project.SetProperty(_geomDataObjRef, "downConnectionsRefreshedInCurrentSession", false);
            }
        }
    }
}
