namespace Melmedex.EngineeringData.GUI.Models
{
    /// <summary>
    /// Properties shown for a field variable.
    /// </summary>
    public enum FieldVariableProperties : int
    {
        /// <summary>
        /// Name of the variable.
        /// </summary>
        VariableName = 0,

        /// <summary>
        /// Unit of the variable.
        /// </summary>
        Unit = 1,

        /// <summary>
        /// Data of the variable.
        /// </summary>
        Data = 2,

        /// <summary>
        /// Lower limit of the variable.
        /// </summary>
        LowerLimit = 3,

        /// <summary>
        /// Upper limit of the variable.
        /// </summary>
        UpperLimit = 4,
    }
}
