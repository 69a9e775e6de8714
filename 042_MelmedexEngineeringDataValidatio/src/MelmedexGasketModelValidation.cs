using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>
    /// Checks if all data sets within Gasket Model have unique values for the independent variable (Pressure) across all Data Sets
    /// </summary>
    public class MelmedexGasketModelValidation : IVariableTableValidation
    {
        #region IVariableTableValidation Members
        /// <summary>
        /// Specifies whether validation will be performed on a given property.
        /// </summary>
        public bool CanValidate(IVariableTable materialPropertyData, object hostMaterial)
        {
            IMaterialProperty mp = null;
            // The host must be an IMaterial, or this line throws.
            mp = (hostMaterial as IMaterial).GetPropertyByType("Gasket Model");
            if (mp == null)
                return false;
            // Only tables with a primary independent and no other independent or dependent
            // variable are checked.
            if (materialPropertyData.PrimaryIndependent == null || materialPropertyData.Independents.Count != 0 || materialPropertyData.Dependents.Count != 0)
                return false;

            return true;
        }

        /// <summary>
        /// Validates the given property
        /// </summary>
        /// <param name="materialPropertyData">Material Property Data to validate</param>
        /// <param name="validationResult">Validation Results</param>
        public void Validate(IVariableTable materialPropertyData, object hostMaterial, out ValidationResult validationResult)
        {
            validationResult = new ValidationResult(true, string.Empty, null);
            IMaterialProperty mp = null;
            mp = (hostMaterial as IMaterial).GetPropertyByType("Gasket Model");
            if (mp == null)
                return;

            IQualifier currentDataSet = materialPropertyData.GetQualifierByName("Data Set");

            if (currentDataSet == null)
                return;

            int currentDataSetValue = 0;
            // A missing or non-numeric data set number is treated as set 1.
            if (!int.TryParse(currentDataSet.Qualification, out currentDataSetValue))
                currentDataSetValue = 1;

            if (materialPropertyData.PrimaryIndependent.DatumColl.Count == 0)
                return;

            double currentPressureValue = materialPropertyData.PrimaryIndependent.GetDatum(0, false).Value; // this is checked in a prior validation that this has one data set

            foreach (IVariableTable propData in mp.MaterialPropertyDatas)
            {
                if (propData.TypeName != materialPropertyData.TypeName)
                    continue;

                IQualifier dataSet = propData.GetQualifierByName("Data Set");
                int dataSetValue = 0;
                // A sibling table without a Data Set qualifier is treated as set 1.
                if (dataSet == null || !int.TryParse(dataSet.Qualification, out dataSetValue))
                    dataSetValue = 1;

                // The table's own data set is skipped so that it is not compared with itself.
                if (currentDataSetValue == dataSetValue)
                    continue;

                if (propData.PrimaryIndependent.DatumColl.Count == 0)
                    continue;

                // Only the first pressure value of each set is compared, using exact equality.
                if (currentPressureValue == propData.PrimaryIndependent.GetDatum(0, false).Value)
                {
                    validationResult.Message = Locale.UniqueValuesAcrossDataSets(materialPropertyData.PrimaryIndependent.Name);
                    validationResult.IsValid = false;
                    break;
                }
            }
        }
        #endregion
    } //end class
}
