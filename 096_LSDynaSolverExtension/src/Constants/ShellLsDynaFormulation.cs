/*
 * Lists fourteen shell formulation options whose names and description texts repeat shell members
 * of LsDynaFormulation, but with other values: ShellHughesLiu is 1 here and 14 there, so
 * converting between the two enums must go by name, not by an integer cast.
 */
namespace LSDynaSolverExtension.Constants
{
    using System.ComponentModel;

    /// <summary>
    /// LS DYNA Shell available formulation.
    /// </summary>
    public enum ShellLsDynaFormulation
    {
        [Description("Hughes-Liu")]
        ShellHughesLiu = 1,

        [Description("Belytschko-Tsay")]
        ShellBelytschkoTsay = 2,
    
        [Description("BCIZ Triangular Shell")]
        ShellBcizTriangular = 3,

        [Description("C0 Triangular Shell")]
        ShellC0Triangular = 4,

        [Description("Belytschko-Tsay membrane")]
        ShellBelytschkoTsayMembrane = 5,

        [Description("S/R Hughes-Liu")]
        ShellSrHughesLiu = 6,

        [Description("S/R Co-Rotational Hughes-Liu")]
        ShellSrCorotationalHughesLiu = 7,

        [Description("Belytschko-Leviathan Shell")]
        ShellBelytschkoLeviathan = 8,

        [Description("Fully Integrated Belytschko-Tsay Membrane")]
        ShellFullyIntegratedBelytschkoTsayMembrane = 9,

        [Description("Belytschko-Wong-Chiang")]
        ShellBelytschkoWongChiang = 10,

        [Description("Fast (Co-Rotational) Hughes-Liu")]
        ShellFastHughesLiu = 11,

        /// <summary>
        /// Values jump from 11 to 16 and then to 23 for the quadratic shells; 12 to 15 and 17 to 22
        /// name no member.
        /// </summary>
        [Description("Fully Integrated Shell Element")]
        ShellFullyIntegrated = 16,

        [Description("8-node Quadratic Quadrilateral Shell")]
        Shell8NodeQuadratic = 23,

        [Description("6-node Quadratic Triangular Shell")]
        Shell6NodeQuadratic = 24
    }
}
