using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;


namespace Melmedex.MELMEDEX.DataModel
{
    /// <summary>
    /// Represents a APDL parameter
    /// </summary>
    [DataEntity( APDLParameterDataObject.Type, Exposure = ExposureLevel.Disallowed )]
    public class APDLParameterDataObject : DataObject
    {
        /// <summary>
        /// Also used as the entity name in the DataEntity attribute, so changing it changes the
        /// registered type name.
        /// </summary>
        public const string Type = "APDLParameterData"; 
        private Quantity value;

        /// <summary>
        /// Constructor for APDLParameterDataObject.
        /// </summary>
        /// <param name="name">Name of the data object</param>
        /// <param name="owningContainer">The DataObjectContainer that contains this data object</param>
        public APDLParameterDataObject( string name, DataObjectContainer owningContainer )
            : base( name, owningContainer )
        {
        }

        /// <summary>
        /// Value of Melmedex parameter
        /// </summary>
        [Spec( Label = "Value", Default = null )]
        public Quantity Value
        {
            get
            {
                return value;
            }
            set
            {
                // The "this." is needed because the field shares its name with the setter's
                // implicit parameter; without it the parameter would be assigned to itself.
                this.value = value;
            }
        }
    }
}
