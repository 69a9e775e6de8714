namespace LSDynaSolverExtension.Constants
{
    using System.ComponentModel;

    /// <summary>
    /// LS DYNA ALE formulation.
    /// </summary>
    public enum SolidAlelsDynaFormulation
    {
        /// <summary>
        /// Solid ALE.
        /// </summary>
        [Description("1 point ALE")]
        SolidAle = 5,

        /// <summary>
        /// Eulerian.
        /// </summary>   
        [Description("1 point Eulerian")]
        SolidEulerian = 6,

        /// <summary>
        /// Ambient.
        /// </summary>
        [Description("1 point Eulerian ambient")]
        SolidEulerianAmbient = 7,

        /// <summary>
        /// Multimaterial point ALE.
        /// </summary>
        [Description("1 point ALE Multi-Material Element")]
        SolidALeMultimaterial = 11,

        /// <summary>
        /// single integration element with void allowed.
        /// </summary>
        [Description("1 point Integration with single material and void")]
        SolidSingleMaterial = 12
    }
}
