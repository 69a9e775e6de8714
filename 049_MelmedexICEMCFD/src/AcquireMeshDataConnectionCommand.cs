/*
 * Registers a new connection key for a mesh data type on an entity's container. The requested type
 * is checked against the accepted mesh file types, and some types are folded onto a shared
 * registration type. A fresh Guid is then added under that type to the container's first
 * TransferData entity. The TransferData is bound under a read lock and changed under a separate
 * write lock, and the Guid is returned through ConnectionKey.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.ICEMCFD
{
    [CommandAttribute(Exposure = Core.DataSpecs.ExposureLevel.Minimal)]
    public class AcquireMeshDataConnectionCommand : Melmedex.Core.Commands.ICommand
    {
        [ParameterAttribute]
        public DataReference Entity;

        [ParameterAttribute(IsReturnValue = true)]
        public Output<Guid> ConnectionKey;

        [ParameterAttribute(IsOptional = true, Default = null)]
        public string DataType;

        public void Execute(IFullContext context)
        {
            // A null, empty or unlisted type ends the command with ConnectionKey never set.
            if (string.IsNullOrEmpty(DataType) || (DataType != Constants.FLUENTMeshFileType && DataType != Constants.FLUENTMeshFileType2 && DataType != Constants.CMDBMeshFileType && DataType != Constants.POLYFLOWMeshFileType && DataType != Constants.MELMEDEXMeshFileType && DataType != Constants.FENSAPMeshFileType && DataType != Constants.ICEMCFDMeshFileType))
               return;

            // CMDB and the first FLUENT type register under FLUENTMeshFileType2, and the MELMEDEX
            // type under MELMEDEXMeshFileType2.
            if (DataType == Constants.CMDBMeshFileType || DataType == Constants.FLUENTMeshFileType)
                DataType = Constants.FLUENTMeshFileType2;
            else if (DataType == Constants.MELMEDEXMeshFileType)
                DataType = Constants.MELMEDEXMeshFileType2;

            TransferData tdParam;
            DataReference cParamRef;
            using (context.ContainerReadLock(Entity.Container))
            {
                cParamRef = context.Project.GetDataReferencesByType(Entity.Container, "TransferData").First();
                tdParam = context.Project.Bind<TransferData>(cParamRef);
            }
            var key = Guid.NewGuid();
            using (context.ContainerWriteLock(Entity.Container))
            {
                tdParam.AddGuid(key, DataType);
            }

            // The key is set only after AddGuid, so a returned key is already registered.
            ConnectionKey.Set(key);
        }
    }
}
