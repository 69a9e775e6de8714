namespace LSDynaSolverExtension
{
    /// <summary>
    /// Enumeration of foam properties.
    /// </summary>
    public enum FoamPropertiesEnum
    {
        /// <summary>
        /// Member values follow declaration order, so new members belong at the end.
        /// </summary>
        MaximumTensileStress,
        HystereticUnloadingFactor,
        CreepDecayConstant,
        ShapeFactor,
        StiffnessCoefficient
    }
}
