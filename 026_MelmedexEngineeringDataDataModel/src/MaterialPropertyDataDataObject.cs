using System;

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>
    /// Represents a Material Property Data object.
    /// </summary>
    [DataEntity("MaterialPropertyData", JournalVariableName = "matlPropData",
        Version = 2, Exposure = ExposureLevel.Advanced)]
    public class MaterialPropertyDataDataObject : VariableTableDataObject
    {
        public const string EntityType = "MaterialPropertyData";

        /// <summary>
        /// Initializes a new instance of the MaterialPropertyDataDataObject class.
        /// </summary>
        /// <param name="name">The name of this data instance.</param>
        /// <param name="owningContainer">The container for the adapted property data.</param>
        public MaterialPropertyDataDataObject(string name, DataObjectContainer owningContainer)
            : base(NullMaterialPropertyData, name, owningContainer, false, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MaterialPropertyDataDataObject class.
        /// </summary>
        /// <param name="materialPropertyData">The property data for this data object.</param>
        /// <param name="owningContainer">The container for the adapted property data.</param>
        public MaterialPropertyDataDataObject(IMaterialPropertyData materialPropertyData, DataObjectContainer owningContainer)
            : base(materialPropertyData, materialPropertyData.TypeName, owningContainer, false, true)
        {
        }

        /// <summary>
        /// Checks whether a instance of the property data should be created for the DataObject's 
        /// underlying PropertyData.
        /// </summary>
        protected override bool IsNullObject(IVariableTable propData)
        {
            return (base.IsNullObject(propData) || object.ReferenceEquals(propData, NullMaterialPropertyData));
        }

        /// <summary>
        /// Creates a new MaterialVariableDataObject of a type dependent on the validation method.
        /// </summary>
        protected override VariableDataObject CreateNewVariableDataObject(IDataVariable variable,
            DataObjectContainer owningContainer)
        {
            // Variables that are not material variables yield null, which the base constructor
            // skips.
            if (variable is IMaterialVariable)
            {
                return new MaterialVariableDataObject(variable as IMaterialVariable, owningContainer);
            }
            else
            {
                return null;
            }
        }

        public void RefreshPropertyValues()
        {
            base.RefreshPropertyValues();
        }

        /// <summary>
        /// Returns a null MaterialPropertyData.
        /// </summary>
        protected static IMaterialPropertyData NullMaterialPropertyData;

    }
}
