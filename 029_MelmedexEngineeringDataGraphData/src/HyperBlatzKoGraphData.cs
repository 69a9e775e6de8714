/*
 * Registers a graph data generator for the Blatz-Ko model that leaves all data work to
 * HyperElasticityGraphData and only relabels the result.
 */
namespace Melmedex.EngineeringData.GraphDataGenerator
{
    using Melmedex.Core.Commands;
    using Melmedex.EngineeringData.Commands;
    using Melmedex.EngineeringData.Commands.Attributes;
    using Melmedex.EngineeringData.Material;
    using Melviren.TabularData;

    /// <summary>
    /// Generating Hyper Blatz-Ko Graph Data
    /// </summary>
    [ImportGraphData("Blatz-Ko")]
    public class HyperBlatzKoGraphData : HyperElasticityGraphData
    {
        /// <summary>
        /// HyperBlatzKoGraphData Constructor
        /// </summary>
        public HyperBlatzKoGraphData()
            : base()
        {
        }

        public override ITabularData UpdateGraphData(IFullContext context, SourceKey sourceKey)
        {
            // A non-null base result gets the type name from the attribute, replacing whatever the
            // base set; null passes straight through.
            var property = base.UpdateGraphData(context, sourceKey);
            if (property != null)
            {
                (property as IMaterialProperty).TypeName = "Blatz-Ko";
            }

            return property;
        }
    }
}
