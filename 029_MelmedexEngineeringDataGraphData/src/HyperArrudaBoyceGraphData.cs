/*
 * Registers a graph data generator for the Arruda-Boyce model that leaves all data work to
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
    /// Generating Hyper Arruda-Boyce Graph Data
    /// </summary>
    [ImportGraphData("Arruda-Boyce")]
    public class HyperArrudaBoyceGraphData : HyperElasticityGraphData
    {
        /// <summary>
        /// HyperArrudaBoyceGraphData Constructor
        /// </summary>
        public HyperArrudaBoyceGraphData()
            : base()
        {
        }

        public override ITabularData UpdateGraphData(IFullContext context, SourceKey sourceKey)
        {
            // The base result is relabelled only when non-null, overwriting any type name the base
            // call set; a null result is passed straight back.
            var property = base.UpdateGraphData(context, sourceKey);
            if (property != null)
            {
                (property as IMaterialProperty).TypeName = "Arruda-Boyce";
            }

            return property;
        }
    }
}
