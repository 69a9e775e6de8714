/*
 * Defines a kinematic hardening (Chaboche) graph data generator that forwards every call to
 * HyperElasticityGraphData, plus five registered subclasses, one for each number of kinematic
 * models from 1 to 5. The base class carries no ImportGraphData attribute; only the subclasses are
 * tagged, and each also depends on uniaxial plastic strain test data. The subclasses add no code,
 * so all behaviour comes from the inherited methods and differs only by the attribute each one
 * carries.
 */
namespace Melmedex.EngineeringData.GraphDataGenerator
{
    #region Using directives

    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.EngineeringData.Commands;
    using Melmedex.EngineeringData.Commands.Attributes;
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.DataModel;
    using Melmedex.EngineeringData.GraphGeneration;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.Utilities;
    using Melviren.TabularData;
    using Melmedex.Utilities;

    #endregion Using directives

    /// <summary>
    /// Generating Kinematic Hardening (Chaboche) data
    /// </summary>
    public class KINHChaboche : HyperElasticityGraphData
    {
        /// <summary>
        ///   Gets the source keys for drSourceData
        /// </summary>
        /// <param name="context"></param>
        /// <param name="drSourceData"></param>
        /// <returns>List of SourceKeys</returns>
        public override List<SourceKey> GetSourceKeys(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference drSourceData)
        {
        // Forwards unchanged, with no filtering, so the source keys are exactly those of
        // HyperElasticityGraphData.
        return base.GetSourceKeys(context, drSourceData);
        }
          
        /// <summary>
        /// Generate the new hyperelasticity graph data object
        /// </summary>
        /// <param name="context">GraphApplicationContext</param>
        /// <returns>ManagedResult</returns>
        /// <param name="sourceKey"> </param>
        public override Melviren.TabularData.ITabularData UpdateGraphData(IFullContext context, SourceKey sourceKey)
        {
            // A pure pass-through: the result keeps whatever labels the base call set, unlike the
            // hyperelastic generators above, which relabel it.
            return base.UpdateGraphData(context, sourceKey);
        }
        
    }
    /// <summary>
    /// The five attributes are identical except for the number after the first "::" in the last
    /// argument, which runs from 1 here to 5 in KINHChaboche5Model.
    /// </summary>
    [ImportGraphData("Kinematic Hardening", "Chaboche", "", "Number of Kinematic Models::1::1,,2,,3,,4,,5$$source::MELMEDEX")]
    [DependsOnProperty("Uniaxial Plastic Strain Test Data")]
    public class KINHChaboche1Model : KINHChaboche
    {

    }
    [ImportGraphData("Kinematic Hardening", "Chaboche", "", "Number of Kinematic Models::2::1,,2,,3,,4,,5$$source::MELMEDEX")]
    [DependsOnProperty("Uniaxial Plastic Strain Test Data")]
    public class KINHChaboche2Model : KINHChaboche
    {

    }
    [ImportGraphData("Kinematic Hardening", "Chaboche", "", "Number of Kinematic Models::3::1,,2,,3,,4,,5$$source::MELMEDEX")]
    [DependsOnProperty("Uniaxial Plastic Strain Test Data")]
    public class KINHChaboche3Model : KINHChaboche
    {

    }
    [ImportGraphData("Kinematic Hardening", "Chaboche", "", "Number of Kinematic Models::4::1,,2,,3,,4,,5$$source::MELMEDEX")]
    [DependsOnProperty("Uniaxial Plastic Strain Test Data")]
    public class KINHChaboche4Model : KINHChaboche
    {

    }
    [ImportGraphData("Kinematic Hardening", "Chaboche", "", "Number of Kinematic Models::5::1,,2,,3,,4,,5$$source::MELMEDEX")]
    [DependsOnProperty("Uniaxial Plastic Strain Test Data")]
    public class KINHChaboche5Model : KINHChaboche
    {

    }

}
