namespace LSDynaSolverExtension.Constants
{
    using System.ComponentModel;

    /// <summary>
    /// LS DYNA Solver Body Subset For Adaptive Method.
    /// </summary>
    public enum LsDynaAdaptivity
    {
        /// <summary>
        /// For shell and 3D solid body.
        /// </summary>
        [Description("H-adaptive")]
        H_Adaptive = 1,

        /// <summary>
        /// For shell only.
        /// </summary>
        [Description("Passive H-adaptive")]
        PassiveH_Adaptive = 9
    }
}
