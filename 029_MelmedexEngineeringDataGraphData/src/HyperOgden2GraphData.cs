/*
 * Registers a graph data generator for the second-order Ogden form that leaves the data to
 * HyperElasticityGraphData and only relabels its result.
 */
#region Using directives

using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData;

#endregion Using directives

namespace Melmedex.EngineeringData.GraphDataGenerator
{
  /// <summary>
  /// Generating Hyper Ogden 2nd Order Graph Data
  /// </summary>
  [ImportGraphData("Ogden", "2nd Order", "")]
  public class HyperOgden2GraphData : HyperElasticityGraphData
  {
    /// <summary>
    /// HyperOgden2GraphData Constructor
    /// </summary>
    public HyperOgden2GraphData() : 
      base()
    {
    }

    public override ITabularData UpdateGraphData(IFullContext context, SourceKey sourceKey)
    {
      var property = base.UpdateGraphData(context, sourceKey);
      // Only a non-null result is relabelled, with the type name and definition method taken from
      // the attribute.
      if (property != null)
      {
        (property as IMaterialProperty).TypeName = "Ogden";
        (property as IMaterialProperty).DefinitionMethod = "2nd Order";
      }

      return property;
    }
  }
}
