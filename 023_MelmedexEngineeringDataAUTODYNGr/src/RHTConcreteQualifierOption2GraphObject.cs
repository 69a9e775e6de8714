using Melmedex.EngineeringData.Commands.Attributes;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    /// <summary> Creates a RHT Concrete with Optional Qualifier graph object.</summary>
    [ImportGraphData("RHT Concrete Strength", "", "", "Use cap on Elastic Surface::No::No,,Yes")]
    public class RHTConcreteQualifierOption2GraphObject : RHTConcreteGraphObject
    {
    }
}
