// Missing from the first commit (the EngineeringData command assembly): the rule the GUI add-in's toolbox (031) asks
// before it offers a property data table, written from that call and the master material's occurrence limits.
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Commands
{
    public static class PropertyDataRules
    {
        /// <summary>Whether the property already holds as many tables of the type as the master material allows.</summary>
        public static bool PropertyDataMaxOccurrencesReached(IMaterialProperty property, string typeName, QualifierCollClass qualifiers, out string reason)
        {
            reason = string.Empty;
            IMaterialProperty master = Addin.MasterMaterial == null ? null : Addin.MasterMaterial.GetPropertyByType(property.TypeName);
            IMaterialPropertyData masterData = master == null ? null : master.GetMaterialPropertyDataByType(typeName);
            if (masterData == null || masterData.MaxOccurrences <= 0)
                return false;
            int count = 0;
            foreach (IVariableTable table in property.MaterialPropertyDatas)
                if (table.TypeName == typeName)
                    count++;
            if (count < masterData.MaxOccurrences)
                return false;
            reason = typeName + ": at most " + masterData.MaxOccurrences;
            return true;
        }
    }
}
