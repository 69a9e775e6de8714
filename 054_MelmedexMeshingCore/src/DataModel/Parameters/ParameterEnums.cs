/*
 * Two enums label a simulation parameter by direction and by the kind of value it holds.
 */
namespace Melmedex.Meshing.Core.DataModel.Parameters
{

    public enum ParameterAccess
    {
        eSimulationParameterInput = 0,
        eSimulationParameterOutput
    }

    public enum ParameterType
    {
        eSimulationParameterDouble = 0,
        eSimulationParameterInteger,
        eSimulationParameterString,
        eSimulationParameterBool,
        /// <summary>
        /// Members after the explicit zero count up by one, so this one is 4.
        /// </summary>
        eSimulationParameterQuantity
    }
}
