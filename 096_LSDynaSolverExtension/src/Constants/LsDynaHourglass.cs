/*
 * Lists seven hourglass control options numbered 1 through 7 in order, each with a description
 * text.
 */
using System.ComponentModel;

namespace LSDynaSolverExtension.Constants
{
    /// <summary>
    /// No member has the value 0, so default(LsDynaHourglass) is not a named option and an unset
    /// field reads as 0 rather than Standard.
    /// </summary>
    public enum LsDynaHourglass
    {
        [Description("Standard LS-DYNA")]
        Standard = 1,

        [Description("Flanagan-Belytschko Viscous Form")]
        FlanaganBelytschkoViscousForm = 2,

        [Description("Exact Volume Flanagan-Belytschko")]
        ExactVolumeFlanaganBelytschko = 3,

        [Description("Flanagan-Belytschko Stiffness Form")]
        FlanaganBelytschkoStiffnessForm = 4,

        [Description("Exact Volume Flanagan-Belytschko Stiffness Form")]
        ExactVolumeFlanaganBelytschkoStiffnessForm = 5,

        [Description("Belytschko-Bindeman")]
        BelytschkoBindeman = 6,

        [Description("Belytschko-Bindeman Linear Total Strain")]
        BelytschoBindemanLinearTotalStrain = 7
    }
}
