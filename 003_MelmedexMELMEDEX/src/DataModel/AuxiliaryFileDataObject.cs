/*
 * Adds a settable set of auxiliary file references to the GUID list and data reference that
 * MelmedexDataObject provides.
 */
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;

namespace Melmedex.MELMEDEX.DataModel
{
    public abstract class AuxiliaryFileDataObject : MelmedexDataObject
    {
        /// <summary>
        /// Starts null; nothing here creates a set, so it stays null until one is assigned.
        /// </summary>
        private DataReferenceSet auxiliaryFiles = null;
        
        protected AuxiliaryFileDataObject( string name, DataObjectContainer cont ) : base( name, cont ) {

        }

        [Spec]
        public DataReferenceSet AuxiliaryFiles
        {
            get
            {
                return auxiliaryFiles;
            }

            set
            {
                auxiliaryFiles = value;
            }
        }
    }
}
