/*
 * Lists four 2D shell formulation options numbered 12 to 15; values 0 to 11 name no member, so a
 * default value is unnamed.
 */
namespace LSDynaSolverExtension.Constants
{
    using System.ComponentModel;

    /// <summary>
    /// Available 2D shell formulation.
    /// </summary>
    public enum Shell2DLsDynaFormulation
    {
        [Description("Plane stress (x-y plane)")]
        PlaneStress = 12,

        [Description("Plane strain (x-y plane)")]
        PlaneStrain = 13,

        [Description("Axisymmetric solid Area Weighted")]
        AxisymmetricAreaWeighted = 14,

        [Description("Axisymmetric solid Volume Weighted")]
        AxisymmetricVolumeWeighted = 15
    }
}
