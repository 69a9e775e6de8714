/*
 * Names two airbag formulations with fixed values 1 and 2, each carrying display text in a
 * DescriptionAttribute.
 */
namespace LSDynaSolverExtension.Constants
{
    using System.ComponentModel;

    /// <summary>
    /// LSDynaAirbagFormulation.
    /// </summary>
    public enum AirbagFormulations
    {
        [Description("Simple Pressure Volume")]
        SimplePressureVolume = 1,

        [Description("Simple Airbag Model")]
        SimpleAirbagModel = 2
    }
}
