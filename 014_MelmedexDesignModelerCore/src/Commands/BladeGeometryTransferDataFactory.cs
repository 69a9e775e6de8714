/*
 * Creates, refreshes and removes blade geometry transfer data in a project container.
 * CanCreateData gates creation: it either allows it or publishes an error message and refuses.
 * CreateData and DestroyData both look up the container root with the same key string while
 * holding the container write lock. The new data object's transfer data is filled in once that
 * lock is released.
 */
using System;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using System.Threading;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;

namespace Melmedex.DesignModeler.Core.Commands
{
    internal class BladeGeometryTransferDataFactory : TransferDataFactory
    {
        protected BladeGeometryTransferDataFactory(IFullContext context, DataContainerReference container)
            : base(context, container)
        {
        }

        public override bool CanCreateData()
        {
            // Allowed when _bRunning is set or the suffix is exactly "AGDB", with case-sensitive
            // string equality; any other suffix, including null, reaches the error path.
            if (_bRunning || _geometryFileSuffix == "AGDB")
            {
                return true;
            }
            StandardMessageEvent warningMessageEvent = new StandardMessageEvent(
                MessageType.ErrorMsg,
                "NeedsEditingInDM",
                "DMAddin",
                Message.Format("EditNeededForExporting"),
                Message.Format("EditNeededForExportingDetail"));

            Thread.Sleep(100);
            // PublishAndWait blocks until the message event is handled, so the caller gets false
            // only after that.
            EventManager.FrameworkInstance.PublishAndWait(warningMessageEvent);
            return false;
        }

        public override DataReference CreateData()
        {
            BladeGeometryDataObject dataObject = null;
            DataObjectContainer root;
            // Only the root lookup and object construction run under the write lock;
            // UpdateTransferData runs after it is released.
            using (((IWriteLockContainer)this._context).ContainerWriteLock(this._container))
            {
                root = ((DataObjectContainer)this._context.Project.GetContainerObject(this._container, "DesignModelerMagicKey"));
                // A missing root leaves dataObject null, so the method returns null instead of
                // throwing.
                if (root != null)
                    dataObject = new BladeGeometryDataObject(this._transferType, root);
            }
            if (dataObject != null)
            {
                dataObject.UpdateTransferData(this._context);
                return dataObject.GetDataReference();
            }
            return null;
        }

        public override void UpdateData(DataReference data)
        {
            // Binds through ITransferDataStatusTracker, so any bound object implementing it is
            // refreshed.
            var BladeGeomData = _context.Project.Bind<ITransferDataStatusTracker>(data);
            BladeGeomData.UpdateTransferData(_context);
        }

        public override void DestroyData(DataReference data)
        {
            var file = DataModelHelper.GetProperty<DataReference>(this._context, data, nameof(BladeGeometryDataObject.TransferFile));
            if (file != null)
            {
                try
                {
                    // InvokeAsync is not awaited; only exceptions thrown while starting it are
                    // caught and written to the console, and removal continues either way.
                    UnregisterFileCommand.InvokeAsync(this._context, file, DeleteIfNotUsed.True, true);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            BladeGeometryDataObject dataObject = this._context.Project.Bind<BladeGeometryDataObject>(data);
            using (((IWriteLockContainer)_context).ContainerWriteLock(_container))
            {
                var root = this._context.Project.GetContainerObject(this._container, "DesignModelerMagicKey") as DataObjectContainer;
                root.DeleteDataObject(dataObject);
            }
        }
    }
}
