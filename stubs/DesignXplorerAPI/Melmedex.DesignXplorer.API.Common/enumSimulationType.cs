// Stand-in of the design exploration extension API (see README): the members its callers name; several spellings of one value stand for that value.
namespace Melmedex.DesignXplorer.API.Common
{
    /// <summary>How a parameter takes part in a study.</summary>
    public enum enumSimulationType
    {
        Continuous,
        enumST_Continuous = Continuous,
        eIndependent = Continuous,
        Input = Continuous,
        ControlVariable = Continuous,
        DesignVariable,
        Design = DesignVariable,
        SimTypeDV = DesignVariable,
        eSimulationTypeDesignVariable = DesignVariable,
        DesignOfExperiments = DesignVariable,
        ParameterizedModel = DesignVariable,
        UncertaintyVariable,
        Uncertainty = UncertaintyVariable,
        RandomVariable = UncertaintyVariable,
        eSimulationTypeUncertaintyVariable = UncertaintyVariable,
        Sampling = UncertaintyVariable,
        Scattered = UncertaintyVariable,
        CONVERGENT_STATE,
        eSimulationSpecification = CONVERGENT_STATE
    }
}
