/*
 * Wraps one transfer file reference in a read-only data object, reports that reference as its only
 * file and always asks for its files to be deleted; resetting changes nothing.
 */
using System.ComponentModel;
using System.Collections.Generic;

using Melmedex.Utilities;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.Meshing.Core.DataModel
{
    [DataEntityAttribute("MechanicalMeshFile",
	    Exposure = ExposureLevel.ReadOnly,
	    Usage = SpecUsage.ReadOnly,
	    DeprecatedAlias = "SimulationGeneralMesh")]
    public class GeneralMesh : DataObject, IResettable, IFileReferenceHolder
    {
	    public GeneralMesh(string name, DataObjectContainer container) : base(name, container)
	    {
	    }

	    #region IResettable Members
        /// <summary>
        /// The body is empty, so TransferFile keeps its value across a reset.
        /// </summary>
        void IResettable.Reset()
        {
        }
        #endregion

        #region DataSpecs

	    #region ReadOnly Properties

        [Spec(Usage = SpecUsage.ReadOnly)]
        public DataReference TransferFile;

	    #endregion

	    #endregion
        
        #region IFileReferenceHolder Members

        List<DataReference> IFileReferenceHolder.GetFileReferences()
        {
            // The list always has exactly one entry, which is null while TransferFile is unset.
            return new List<DataReference>(){ TransferFile };
        }

        bool IFileReferenceHolder.ShouldDeleteFiles()
        {
            // This holds whatever state the object is in.
            return true;
        }

        #endregion
    }
}
