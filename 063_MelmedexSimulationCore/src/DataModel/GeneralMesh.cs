/*
 * Data object that holds a reference to a transfer file and a unit-system string. It gives that
 * file to file management as its only file reference and answers true when asked whether its files
 * should be deleted. Update swaps the reference for the one returned by the design-point file
 * query.
 */
using System.Collections.Generic;

using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Units;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// This data object holds the SimXML information
    /// </summary>
    [DataEntityAttribute("MechanicalMeshFile", Usage = SpecUsage.InternalAlpha, Exposure = ExposureLevel.Internal, DeprecatedAlias="SimulationGeneralMesh")]
    public class GeneralMesh : DataObject, IResettable, IFileReferenceHolder, IUpdateFileReferenceDuringDesignPointChange
    {
        /// <exclude/>
        [SpecAttribute(Usage = SpecUsage.InternalAlpha)]
        public DataReference TransferFile;

        [SpecAttribute(Usage = SpecUsage.InternalAlpha)]
        public string UnitSystem;

        /// <exclude/>
        public GeneralMesh(string name, DataObjectContainer container) : base(name, container)
        {
        }

        /// <summary>
        /// Reset leaves both fields unchanged.
        /// </summary>
        void IResettable.Reset()
        {
        }

        /// <exclude/>
        List<DataReference> IFileReferenceHolder.GetFileReferences()
        {
            // The list always has exactly one entry, which is null when no transfer file is set.
            return new List<DataReference> { TransferFile };
        }

        bool IFileReferenceHolder.ShouldDeleteFiles()
        {
            return true;
        }

        /// <exclude/>
        public void Update(IFullContext context)
        {
            // When no transfer file is set, the query is skipped and the reference stays null.
            if (TransferFile != null)
            {
				var designPointFile = GetDesignPointFileQuery.InvokeAndWait(context, TransferFile, null);
				TransferFile = designPointFile;
            }
        }
    }
}
