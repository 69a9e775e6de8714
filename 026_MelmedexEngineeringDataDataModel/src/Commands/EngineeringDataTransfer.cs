// Missing from the first commit (the EngineeringData command assembly): the output of an Engineering Data cell, written
// from the calls of the Simulation core (063): a model acquires a "material" connection to the cell's EngineeringData
// entity and retrieves from it the file of the cell's materials (its TransferFile's Location).
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>The EngineeringData entity of an Engineering Data cell: hands its materials on to the cells it feeds.</summary>
    [DataEntity("EngineeringData")]
    public class EngineeringDataTransfer : DataObject
    {
        private readonly List<Guid> connectionKeys = new List<Guid>();

        public EngineeringDataTransfer(DataObjectContainer container) : base("EngineeringData", container) { }

        /// <summary>The file of the cell's materials, written when a connection is acquired.</summary>
        public DataReference TransferFile;

        /// <summary>Writes the cell's materials to its transfer file (the cell's outputs) and grants the consumer a connection.</summary>
        public void AcquireDataConnection(IFullContext context, string DataType, Output<Guid> ConnectionKey)
        {
            EDContainer container = (EDContainer)Container;
            string file = Path.Combine(context.Project.FileManager.ProjectFilesDirectoryPath, container.ContainerReference.Name.Replace('#', '_') + ".engd");
            PersistenceUtil.Write(container.Library.GetMaterials(), file, container.Format, string.Empty, false);
            if (TransferFile == null) TransferFile = context.Project.FileManager.RegisterFile(file, GetDataReference());
            context.Project.SignalOutputsGenerated(container.ContainerReference);
            Guid key = Guid.NewGuid();
            connectionKeys.Add(key);
            Output.SetIfNotNull(ConnectionKey, key);
        }

        /// <summary>Hands itself (with its transfer file) to a consumer holding a connection.</summary>
        public void RetrieveData(Guid ConnectionKey, Output<DataReference> TransferData)
        {
            if (!connectionKeys.Contains(ConnectionKey)) throw new ArgumentException("The Engineering Data cell granted no connection " + ConnectionKey + ".");
            Output.SetIfNotNull(TransferData, GetDataReference());
        }

        public void ReleaseDataConnection(Guid ConnectionKey)
        {
            connectionKeys.Remove(ConnectionKey);
        }
    }
}
