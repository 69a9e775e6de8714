using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.MELMEDEX.DataModel
{
    /// <summary>
    /// A DataObject which handles both transfering and viewing MELMEDEX files.
    /// </summary>
    [DataEntity( "MELMEDEXFileData", Exposure = ExposureLevel.Disallowed ) ]
    public class MELMEDEXFileDataObject : DataObject
    {
        /// <summary>
        /// The MELMEDEXFileDataObject constructor.
        /// </summary>
        /// <param name="name">Name for the data object</param>
        /// <param name="owningContainer">The DataObjectContainer that contains this data object</param>
        public MELMEDEXFileDataObject( string name, DataObjectContainer owningContainer ) : base( name, owningContainer ) {

        }
    }
}
