/*
 * Abstract base that adds one transfer file reference to the auxiliary file set inherited from
 * AuxiliaryFileDataObject; CDBDataObject and DatabaseDataObject derive from it.
 */
using Melmedex.Core;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;

namespace Melmedex.MELMEDEX.DataModel
{
    public abstract class TransferFileDataObject : AuxiliaryFileDataObject
    {
        /// <summary>
        /// Null until a transfer file reference is assigned.
        /// </summary>
        private DataReference transferFile = null;
        
        protected TransferFileDataObject( string name, DataObjectContainer cont ) : base( name, cont ) {

        }

        [Spec]
        public DataReference TransferFile
        {
            get
            {
                return transferFile;
            }

            set
            {
                transferFile = value;
            }
        }
    }
}
