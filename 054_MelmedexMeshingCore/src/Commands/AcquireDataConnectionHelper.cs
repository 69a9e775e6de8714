/*
 * Hands out one connection Guid for a named piece of transfer data in a data container, reusing an
 * existing TransferData when the container already has one under that name. The lookup goes
 * through FindTransferDataByName from DataTransferBase. A new TransferData is stored only for
 * "Melmedex.Meshing.Core.Addin:SimulationModel" containers, in the generated mesh object's
 * transferDataMap, keyed by DataType. ReleaseDataConnectionHelper later looks the entry up again
 * by the returned Guid.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using Melmedex.Core.Commands;
using Melmedex.Meshing.Core.DataModel;
using System.Collections.Generic;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Meshing.Core.DataModel.StringConstants;

namespace Melmedex.Meshing.Core.Commands
{
    public class AcquireDataConnectionHelper : DataTransferBase
    {
        /// <summary>
        /// The container of this reference selects both the map that is searched and the container
        /// whose state is updated.
        /// </summary>
        private DataReference Entity;
        private string DataType;
        private List<string> AdditionalPrerequisites;

        public AcquireDataConnectionHelper(DataReference entity, string dataType)
        {
            Entity = entity;
            DataType = dataType;
            AdditionalPrerequisites = new List<string>();
        }
        /// <summary>
        /// A null additionalPrerequisites becomes an empty list, so TransferData always receives a
        /// list object.
        /// </summary>
        public AcquireDataConnectionHelper(DataReference entity, string dataType, List<string> additionalPrerequisites)
        {
            Entity = entity;
            DataType = dataType;
            if (additionalPrerequisites != null)
                AdditionalPrerequisites = additionalPrerequisites;
            else
                AdditionalPrerequisites = new List<string>();
        }

        public Guid Execute(IFullContext context)
        {
            // When an entry named DataType already exists, it gains one more Guid and nothing else
            // in the project changes.
            var data = FindTransferDataByName(context, Entity.Container, DataType);
            if (data != null)
                return CreateAndSetGuid(data);

            // Prerequisites only take effect when the entry is created; a later call with a
            // different list reuses the existing entry unchanged.
            data = new TransferData(DataType, AdditionalPrerequisites);
            string sourceType = context.Project.GetContainerType(Entity.Container);
            switch (sourceType)
            {
                case "Melmedex.Meshing.Core.Addin:SimulationModel":
                    {
                        // The new entry goes into the map before the state is touched, so a later
                        // lookup by name on this container finds it.
                        var simModel = DataTransferHelper.FindGeneratedMeshDataObject(context, Entity.Container);
                        simModel.transferDataMap.Add(DataType, data);

                        // Check if an imported Meshing file is "Assigned/Associated" with CellAddMeshing component:
                        var isItAnImportedMesh = Addin.IsItAnImportedMesh(Entity.Container, context);
                        // A generated mesh whose MechanicalModel entity exists gets its container
                        // signalled as modified. An imported mesh instead has its transfer data
                        // generated immediately, but only while the cell is in GenerateExportData.
                        if (!isItAnImportedMesh)
                        {
                            DataSourceHelper dsHelper = new DataSourceHelper(context);
                            var mechMdlDO = dsHelper.GetEntity(Entity.Container, "MechanicalModel");
                            if (mechMdlDO != null)
                            {
                                // Because we are modifying the graph we have to signal state for simulation model.
                                StateSignaling.SignalModified(context, Entity.Container);
                            }
                        }
                        else
                        {
                            var state = StateHelper.GetCellState(context, Entity.Container);
                            if (state == ProjectSchematic.State.GenerateExportData)
                            {
                                DataTransferHelper.GenerateTransferData(context, Entity.Container);
                            }
                        }
                    }
                    break;
            }
            // For any other container type the TransferData is kept in no map, but its Guid is
            // still added and returned.
            return CreateAndSetGuid(data);
        }
        /// <summary>
        /// Each call makes a fresh Guid, so acquiring the same DataType twice yields two Guids on
        /// one TransferData.
        /// </summary>
        private Guid CreateAndSetGuid(TransferData data)
        {
            var guid = Guid.NewGuid();
            data.AddGuid(guid);
            return guid;
        }
    }
}
