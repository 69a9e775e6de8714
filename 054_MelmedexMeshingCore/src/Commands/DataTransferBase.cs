/*
 * Provides lookups into the transferDataMap of a container's generated mesh object, either by
 * entry name or by a connection Guid held in an entry. Only containers of type
 * "Melmedex.Meshing.Core.Addin:SimulationModel" are searched. Any other type yields null from the
 * name lookup and a default pair from the Guid lookup.
 */
using System.Collections.Generic;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using System;
using Melmedex.Meshing.Core.DataModel;

namespace Melmedex.Meshing.Core.Commands
{
    public class DataTransferBase
    {
        protected TransferData FindTransferDataByName(IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string name)
        {
            string containerType = context.Project.GetContainerType(container);
            switch(containerType)
            {
                case "Melmedex.Meshing.Core.Addin:SimulationModel":
                    {
                        var simModel = DataTransferHelper.FindGeneratedMeshDataObject(context, container);
                        // ContainsKey guards the indexer, so a missing name returns null instead
                        // of throwing KeyNotFoundException.
                        if (simModel.transferDataMap.ContainsKey(name))
                            return simModel.transferDataMap[name];
                        break;
                    }
            }
            return null;
        }
        protected KeyValuePair<string, TransferData> FindTransferDataByGUID(IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, Guid guid)
        {
            string containerType = context.Project.GetContainerType(container);
            switch (containerType)
            {
                case "Melmedex.Meshing.Core.Addin:SimulationModel":
                    {
                        var simModel = DataTransferHelper.FindGeneratedMeshDataObject(context, container);
                        // The scan stops at the first entry whose Guids contain the given one.
                        foreach (var keyPair in simModel.transferDataMap)
                        {
                            if (keyPair.Value.Guids.Contains(guid))
                                return keyPair;
                        }
                    }
                    break;
            }
            // The default pair has a null Key and a null Value, which is how callers recognise
            // "not found".
            return new KeyValuePair<string, TransferData>();
        }

        public bool AdditionalPrerequisitesConnectionsExist(IFullContext context, 
                                                            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container,
                                                            List<string> additionalPrerequisites,
                                                            Guid thisConnection)
        {
            // Returns true only for a null list; any list, including an empty one, gives false.
            if (additionalPrerequisites == null)
                return true;
            return false;

        }

    }
}
