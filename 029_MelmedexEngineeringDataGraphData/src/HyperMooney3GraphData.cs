/*
 * Registers a graph data generator for the Mooney-Rivlin 3 parameter form that leaves the data to
 * HyperElasticityGraphData and only relabels its result.
 */
namespace Melmedex.EngineeringData.GraphDataGenerator
{
    using Melmedex.Core.Commands;
    using Melmedex.EngineeringData.Commands;
    using Melmedex.EngineeringData.Commands.Attributes;
    using Melmedex.EngineeringData.Material;
    using Melviren.TabularData;

    /// <summary>
    /// Generating Hyper Mooney Graph Data
    /// </summary>
    [ImportGraphData("Mooney-Rivlin", "3 Parameter", "")]
    public class HyperMooney3GraphData : HyperElasticityGraphData
    {
        /// <summary>
        /// HyperMooney3GraphData Constructor
        /// </summary>
        public HyperMooney3GraphData()
            : base()
        {
        }

        public override ITabularData UpdateGraphData(IFullContext context, SourceKey sourceKey)
        {
            var property = base.UpdateGraphData(context, sourceKey);
            // A non-null result is given the type name and definition method from the attribute,
            // replacing what the base set; null is returned as is.
            if (property != null)
            {
                (property as IMaterialProperty).TypeName = "Mooney-Rivlin";
                (property as IMaterialProperty).DefinitionMethod = "3 Parameter";
            }

            return property;
        }
    }
}
