using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Queries
{
    /// <summary>
    /// This query is used to obtain the ExpertProperties object of a solution for Journaling and Scripting
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "GetExpertProperties")]
    [Query("GetExpertProperties", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.UserCallable, Namespace = "Mechanical")]
    public class GetExpertPropertiesQuery : BaseGetExpertPropertiesQuery
    {
    }
}
