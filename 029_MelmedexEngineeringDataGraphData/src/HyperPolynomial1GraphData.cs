/*
 * Registers a graph data generator for the first-order Polynomial form that leaves all data work
 * to HyperElasticityGraphData and only relabels its result.
 */
namespace Melmedex.EngineeringData.GraphDataGenerator
{
    using Melmedex.Core.Commands;
    using Melmedex.EngineeringData.Commands;
    using Melmedex.EngineeringData.Commands.Attributes;
    using Melmedex.EngineeringData.Material;
    using Melviren.TabularData;

    /// <summary>
    /// Generating Hyper Polynomial 1st Order Graph Data
    /// </summary>
    [ImportGraphData("Polynomial", "1st Order", "")]
    public class HyperPolynomial1GraphData : HyperElasticityGraphData
    {
        /// <summary>
        /// HyperPolynomial1GraphData Constructor
        /// </summary>
        public HyperPolynomial1GraphData()
            : base()
        {
        }

        public override ITabularData UpdateGraphData(IFullContext context, SourceKey sourceKey)
        {
            var property = base.UpdateGraphData(context, sourceKey);
            // A non-null result gets both the type name and the definition method named in the
            // attribute, so it matches this registration; null passes straight back.
            if (property != null)
            {
                (property as IMaterialProperty).TypeName = "Polynomial";
                (property as IMaterialProperty).DefinitionMethod = "1st Order";
            }

            return property;
        }
    }
}
