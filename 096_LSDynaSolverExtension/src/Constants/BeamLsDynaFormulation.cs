/*
 * Lists six beam formulation choices whose values 1 to 6 and description texts match the first six
 * beam members of LsDynaFormulation, so an integer cast between the two enums lands on the member
 * with the same name.
 */
namespace LSDynaSolverExtension.Constants
{
    using System.ComponentModel;

    /// <summary>
    /// Sub set of formulation available for 1D.
    /// </summary>
    public enum BeamLsDynaFormulation
    {
        [Description("Hughes-Liu With Cross Section Integration")]
        BeamHughesLiu = 1,

        [Description("Belytschko-Schwer Resultant Beam")]
        BeamBelytschkoSchwerResultant = 2,

        [Description("Truss")]
        BeamTruss = 3,

        [Description("Belytschko-Schwer Full Cross Section Integration,")]
        BeamBelytschkoSchwerFullCrossSection = 4,

        [Description("Belytschko-Schwer Tubular Beam with Cross Section Integration")]
        BeamBelytschkoSchwerTubular = 5,

        [Description("Discrete Beam/Cable,")]
        BeamDiscrete = 6
    }
}
