using Melmedex.EngineeringData.Commands.Attributes;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    /// <summary> Creates a stochastic failure with fixed seed graph object.</summary>
    [ImportGraphData("Stochastic Failure", "", "", "Distribution Type::Fixed Seed::Fixed Seed,,Random Seed")]
    public class StochasticFailureFixedSeedGraphObject : StochasticFailureGraphObject
    {
        /// <summary> Create an instance of the StochasticFailureFixedSeedGraphObject graph class. </summary>
        public StochasticFailureFixedSeedGraphObject()
        {
        }
    }
}
