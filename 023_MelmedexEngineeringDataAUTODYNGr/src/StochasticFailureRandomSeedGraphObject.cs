using Melmedex.EngineeringData.Commands.Attributes;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    /// <summary> Creates a stochastic failure with random seed graph object.</summary>
    [ImportGraphData("Stochastic Failure", "", "", "Distribution Type::Random Seed::Fixed Seed,,Random Seed")]
    public class StochasticFailureRandomSeedGraphObject : StochasticFailureGraphObject
    {
        /// <summary> Create an instance of the StochasticFailureRandomSeedGraphObject graph class. </summary>
        public StochasticFailureRandomSeedGraphObject()
        {
        }
    }
}
