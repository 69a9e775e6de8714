// Missing from the first commit: the other piece of the partial class AUTODYNGraphObject2 (AutoDynChart.cs), written
// from its callers: the steps each AUTODYN chart fills in.
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    public abstract partial class AUTODYNGraphObject2
    {
        /// <summary>Builds the tables and variables of the charted property, once for the source key.</summary>
        protected abstract void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty newChartedProperty);

        /// <summary>Computes the curves into the (emptied) charted property from the source data; a chart that
        /// computes none (Explosive JWL) keeps its tables empty.</summary>
        protected virtual void UpdateChartedProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty chartedProperty)
        {
        }

        /// <summary>Holds back the change events of the property, its tables and their variables until EndBatchUpdate.</summary>
        protected static void BeginBatchUpdate(IMaterialProperty property)
        {
            ((EDBaseClass)property).BeginBatchUpdate();
            foreach (IVariableTable table in property.MaterialPropertyDatas)
            {
                ((EDBaseClass)table).BeginBatchUpdate();
                foreach (IDataVariable variable in table.Variables)
                    ((EDBaseClass)variable).BeginBatchUpdate();
            }
        }

        /// <summary>Ends the batch update of the variables, tables and property, raising their change events.</summary>
        protected static void EndBatchUpdate(IMaterialProperty property)
        {
            foreach (IVariableTable table in property.MaterialPropertyDatas)
            {
                foreach (IDataVariable variable in table.Variables)
                    ((EDBaseClass)variable).EndBatchUpdate();
                ((EDBaseClass)table).EndBatchUpdate();
            }
            ((EDBaseClass)property).EndBatchUpdate();
        }
    }
}
