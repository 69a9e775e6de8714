/*
 * Releases one mesh connection by finding the addin's container for Entity and its meshing
 * TransferData. If ConnectionKey is registered there, it removes the entry under a write lock on
 * that container. An unknown key leaves the data untouched.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ICEMCFD
{
    [Command(
        Exposure= ExposureLevel.Hidden  )]
    public partial class ReleaseMeshDataConnectionCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public Guid ConnectionKey;

        /// <param name="context">
        /// Context used to access the data model
        /// </param>
        public void Execute(IFullContext context)
        {
            DataObjectContainer container = context.Project.GetContainerObject(Entity.Container, Addin.ContainerKey) as DataObjectContainer;
            TransferData data = container.GetDataObject<TransferData>(Constants.MeshingTransferType);

            // The key is checked before the lock is taken, so an unknown key never takes a write
            // lock.
            if (data.Guids.ContainsKey(ConnectionKey) == true)
            {
                using (context.ContainerWriteLock(Entity.Container))
                {
                    data.RemoveGuid(ConnectionKey);
                }
            }
        }
    }
}
