/*
 * Names nine composite stress limits, tensile and compressive per axis and shear per plane, each
 * tagged with a description string that FormulationExtension reads.
 */
using System.ComponentModel;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Values 0 through 8 are fixed explicitly; ToEnum matches a whole description exactly and
    /// case-sensitively, so editing any description text changes which input strings map back to
    /// that member.
    /// </summary>
    public enum CompositeStressLimitPropertiesEnum
    {
        [DescriptionAttribute("syt,xt/= Maximum Tensile Stress along x - Axis")]
        MaximumTensileStressX = 0,

        [DescriptionAttribute("syt,yt /= Maximum tensile stress along y - axis")]
        MaximumTensileStressY = 1,

        [DescriptionAttribute("syt,zt /= Maximum tensile stress along z - axis")]
        MaximumTensileStressZ = 2,

        [DescriptionAttribute("syc,xc/= Maximum compressive optimal_stress along x - axis")]
        MaximumCompressiveStressX = 3,

        [DescriptionAttribute("syc,yc /= Maximum compressive stress along y - axis")]
        MaximumCompressiveStressY = 4,

        [DescriptionAttribute("syc,zc / = Maximum compressive stress along z - axis")]
        MaximumCompressiveStressZ = 5,

        [DescriptionAttribute("sxy /= Maximum shear stress within the X - Y plane")]
        MaximumShearStressXY = 6,

        [DescriptionAttribute("syz /= Maximum shear stress within the Y - Z plane")]
        MaximumShearStressYZ = 7,

        [DescriptionAttribute("sxz /= Maximum shear stress within the x - z plane")]
        MaximumShearStressXZ = 8,
    }
}
