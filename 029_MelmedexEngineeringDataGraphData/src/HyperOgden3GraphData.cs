/*
 * Registers a graph data generator for the third-order Ogden form that leaves the data to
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
    /// Generating Hyper Ogden 3rd Order Graph Data
    /// </summary>
    [ImportGraphData("Ogden", "3rd Order", "")]
    public class HyperOgden3GraphData : HyperElasticityGraphData
    {
        /// <summary>
        /// HyperOgden3GraphData Constructor
        /// </summary>
        public HyperOgden3GraphData()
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
                (property as IMaterialProperty).TypeName = "Ogden";
                (property as IMaterialProperty).DefinitionMethod = "3rd Order";
            }

            return property;
        }
    }
}
