namespace Melmedex.ACT.WorkBench.Schematic.Gui
{
    /// <summary>
    /// Lists possible types for task parameters
    /// </summary>
    public enum TaskParameterType
    {
        /// <summary>
        /// Quantity is 2 here but 3 in ParameterDataType, so a numeric cast between them does not
        /// match.
        /// </summary>
        Integer,
        Float,
        Quantity,
    }
}
