using System;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Core;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>
    /// Holds data in an EngineeringData.MaterialVariable
    /// </summary>
    [DataEntity("MaterialVariable", Exposure = ExposureLevel.Internal, JournalVariableName = "matlVar")]
    public class MaterialVariableDataObject : VariableDataObject
    {
        public const string EntityType = "MaterialVariable";
        /// <summary>
        /// A reference to this shared field marks a data object that has no real material variable
        /// yet.
        /// </summary>
        protected static MaterialVariableClass NullMaterialVariable;

        /// <summary>
        /// Name of this material variable
        /// </summary>
        public MaterialVariableDataObject(String name, DataObjectContainer owningContainer)
            : base(NullMaterialVariable, name, owningContainer, false, true)
        {
        }

        /// <summary>
        /// Construction from existing adapted object
        /// </summary>
        public MaterialVariableDataObject(IMaterialVariable variable, DataObjectContainer owningContainer)
            : base(variable, variable.TypeName, owningContainer, false, true)
        {
        }

        /// <summary>
        /// Determines if the variable object is a null object
        /// </summary>
        protected override bool IsNullObject(IDataVariable variable)
        {
            // Treats both null and the shared placeholder as "no variable", so neither is
            // registered or subscribed to.
            return base.IsNullObject(variable) || Object.ReferenceEquals(variable, NullMaterialVariable);
        }

        public void RefreshPropertyValues()
        {

            base.RefreshPropertyValues();
        }
    }
}
