/*
 * A command that transfers mesh data for one connection key and returns the entity on success, or
 * null otherwise. It finds the container's TransferData object, maps the key to a stored transfer
 * id string, and passes that id with the container's plane flag and scale to IC.TransferFile,
 * using DateTime.MinValue as the time argument.
 */
#region Using directives

using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;


#endregion

namespace Melmedex.ICEMCFD
{
    [Command(Exposure = ExposureLevel.None)]
    public class RetrieveMeshDataCommand : ICommand
    {
        //Inputs
        #region Inputs

        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// Key into TransferData.Guids; an unknown key returns null without any transfer.
        /// </summary>
        [Parameter]
        public Guid ConnectionKey;

        #endregion

        //Outputs
        #region Outputs
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Data;
        #endregion

        #region Command Members

        public void Execute(IFullContext context)
        {
            DataObjectContainer objectContainer;
            using (context.ContainerReadLock(Entity.Container))
            {
                objectContainer =
                    context.Project.GetContainerObject(Entity.Container, Addin.ContainerKey) as DataObjectContainer;

            }

            TransferData guids = objectContainer.GetDataObject<TransferData>(Constants.MeshingTransferType);

            if (guids.Guids.ContainsKey(ConnectionKey))
            {
                var ic = new IC();

                // Wrapped in a one-element list because TransferFile takes a list of ids.
                var transferGuid = new List<string> { guids.Guids[ConnectionKey] };
                
                bool plane = ic.Plane(context, Entity.Container);
                double scale = ic.Scale(context, Entity.Container);

                var success = ic.TransferFile(context, Entity, plane, scale, transferGuid, DateTime.MinValue);

                if (success)
                {
                    Data.Set(Entity);
                    return;
                }
            }
            // Reached both for an unknown key and for a failed transfer.
            Data.Set(null);
        }
        #endregion
    }
}
