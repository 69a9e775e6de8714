namespace Melmedex.Simulation.Core.DataModel.Parameters
{
    /// <summary>
    /// The parameter access states whether a parameter is an input or an output of simulation model.
    /// </summary>
    public enum ParameterAccess
    {
        /// <summary>
        /// Specifies that the parameter is an input to the model.
        /// </summary>
        eSimulationParameterInput,
        
        /// <summary>
        /// Specifies that the parameter is an output to the model.
        /// </summary>
        eSimulationParameterOutput
    }
    
    /// <summary>
    /// The parameter type specifies the valid type a parameter could take.
    /// </summary>
    public enum ParameterType
    {
        /// <summary>
        /// Specifies that the parameter is a double.
        /// </summary>
        eSimulationParameterDouble,

        /// <summary>
        /// The name other callers give a double parameter.
        /// </summary>
        eSimulationParameterFloat = eSimulationParameterDouble,
        
        /// <summary>
        /// Specifies that the paramater is an integer.
        /// </summary>
        eSimulationParameterInteger,
        
        /// <summary>
        /// Specifies that the parameter is a string.
        /// </summary>
        eSimulationParameterString,
        
        /// <summary>
        /// Specifies that the parameter is a bool.
        /// </summary>
        eSimulationParameterBool
    }
}
