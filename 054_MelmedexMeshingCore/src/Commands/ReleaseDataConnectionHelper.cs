/*
 * Removes one connection Guid from its TransferData and, once no Guid is left, takes the entry out
 * of the simulation model map and deletes the entry's data object. Deleting the data object
 * includes unregistering its files, and deleting them from disk only when the holder asks for it
 * and the mesh is not imported.
 */
using System;
using System.IO;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Meshing.Core.Commands
{
    public class ReleaseDataConnectionHelper : DataTransferBase
    {
        private DataReference entity;
        private Guid key;
        public ReleaseDataConnectionHelper(DataReference e, Guid k)
        {
            entity = e;
            key = k;
        }

        public void Execute(IFullContext context)
        {
            // An unknown Guid gives a pair whose Key is null, which ends the release with no
            // change.
            var data = FindTransferDataByGUID(context, entity.Container, key);
            if (data.Key == null) return;
            var guidCount = data.Value.RemoveGuid(key);
            // Only a zero count from RemoveGuid continues, so a TransferData held by two Guids
            // survives the first release.
            if (guidCount != 0) return;
            var containerType = context.Project.GetContainerType(entity.Container);
            switch (containerType)
            {
                case "Melmedex.Meshing.Core.Addin:SimulationModel":
                    {
                        // remove simulation model data
                        var simMdl = DataTransferHelper.FindGeneratedMeshDataObject(context, entity.Container);
                        if (simMdl.transferDataMap.ContainsKey(data.Key))
                            simMdl.transferDataMap.Remove(data.Key);
                    }
                    break;
            }
            // The steps below run in order, and each returns early on null: the Data reference,
            // its container, and the bound object that is cast to DataObject.
            if (data.Value.Data == null) return;
            var dataContainer = (DataObjectContainer)context.Project.GetContainerObject(data.Value.Data.Container, MeshingStringConstants.szMagicKey);
            if (dataContainer == null) return;
            var deletableDataObject = context.TryBind<object>(data.Value.Data) as DataObject;
            if (deletableDataObject == null) return;
            var fileReferenceHolderObject = deletableDataObject as IFileReferenceHolder;
            var fileReferences = fileReferenceHolderObject.GetFileReferences();
            foreach (var fileRef in fileReferences)
            {
                if (fileRef == null) continue;
                var fileLocation = context.GetProperty<string>(fileRef, "Location");
                if (!string.IsNullOrEmpty(fileLocation) && File.Exists(fileLocation))
                {
                    // Files of an imported mesh are never deleted from disk. When deleteLocation
                    // is false, the file is first disassociated from the container, then
                    // unregistered with both delete flags false.
                    bool deleteLocation = fileReferenceHolderObject.ShouldDeleteFiles()
                                && (!Addin.IsItAnImportedMesh(dataContainer.ContainerReference, context));
                    if (!deleteLocation)
                    {
                        DisassociateFileWithContainerCommand.InvokeAndWait(context, fileRef, data.Value.Data.Container);
                    }
                    UnregisterFileCommand.InvokeAndWait(context, fileRef, deleteLocation, deleteLocation);
                }
            }
            // The data object is deleted under the container's write lock, after all of its files
            // have been handled.
            using(context.ContainerWriteLock(data.Value.Data.Container))
            {
                dataContainer.DeleteDataObject(deletableDataObject);
            }
        }

    }
}
