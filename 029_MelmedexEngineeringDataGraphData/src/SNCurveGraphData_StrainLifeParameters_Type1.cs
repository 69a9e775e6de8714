using System;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.GraphGeneration;
using Melviren.TabularData;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.GraphDataGenerator
{
    // **********************************************************************
    /// <summary>
    /// Strain-life curve graph data
    /// </summary>
    // **********************************************************************
    [ImportGraphDataAttribute("Strain-Life Parameters", "", "",
        "Display Curve Type::Strain-Life::Cyclic Stress-Strain"
        + ",,Strain-Life")]
    [DependsOnPropertyAttribute("Elasticity", "", "Isotropic", "")]
    public class StrainLifeParamCurveFitType1GraphData : StrainLifeParametersGraphData
    {
        // REV 18: Leaving this blank to create a new graph with different inputs.
    }

    // **********************************************************************
    /// <summary>
    /// Cyclic stress-strain curve graph data
    /// </summary>
    // **********************************************************************
    [DependsOnPropertyAttribute("Elasticity", "", "Isotropic", "")]
    [ImportGraphDataAttribute("Strain-Life Parameters", "", "",
        "Display Curve Type::Cyclic Stress-Strain::Cyclic Stress-Strain"
        + ",,Strain-Life")]
    public class StrainLifeParamCurveFitType2GraphData : StrainLifeParametersGraphData
    {
        // REV 18: Leaving this blank to create a new graph with different inputs.
    }
}
