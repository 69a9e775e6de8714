// Missing from the first commit (the EngineeringData command assembly): look-ups written from the calls of the GUI
// add-in (031): experimental data, the data model's own entities, field variables and data source strings.
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Commands
{
    public static partial class Util
    {
        /// <summary>Whether a property data type holds measured (test) data: "Uniaxial Test Data", "Shear Test Data", ...</summary>
        public static bool IsExperimentalData(string typeName)
        {
            return typeName != null && typeName.EndsWith("Test Data");
        }

        /// <summary>Whether the entity is one of the Engineering Data model's materials, properties, tables or variables.</summary>
        public static bool IsEDDataObject(DataReference entity)
        {
            if (entity == null) return false;
            switch (entity.Type)
            {
                case DataModel.MaterialDataObject.EntityType:
                case DataModel.MaterialPropertyDataObject.EntityType:
                case DataModel.MaterialPropertyDataDataObject.EntityType:
                case DataModel.MaterialVariableDataObject.EntityType:
                case DataModel.MixtureDataObject.EntityType:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Whether the variable is a field variable (temperature, ...) of its table.</summary>
        public static bool IsFieldVariable(IDataVariable variable)
        {
            return variable is FieldVariableClass;
        }

        /// <summary>The data source string of a library: its file, or the provider's "company::provider::item" where a
        /// data provider serves it.</summary>
        public static string GetDataSourceStringFromCommandParameters(string source, string company, string providerName)
        {
            if (string.IsNullOrEmpty(company) && string.IsNullOrEmpty(providerName))
                return source;
            return company + DataProviderManager.DATA_SOURCE_STR_REP_SEP + providerName + DataProviderManager.DATA_SOURCE_STR_REP_SEP + source;
        }
    }
}
