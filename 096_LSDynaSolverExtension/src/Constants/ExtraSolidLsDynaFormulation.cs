namespace LSDynaSolverExtension.Constants
{
    using System.ComponentModel;

    /// <summary>
    /// Subset of LS-DYNA available solver formulation for 3D elements.
    /// </summary>
    public enum ExtraSolidLsDynaFormulation
    {
        /// <summary>
        /// This is the only member, with value 23. Zero matches no member.
        /// </summary>
        [Description("20-node solid formulation")]
        Solid20Nodes = 23
    }
}
