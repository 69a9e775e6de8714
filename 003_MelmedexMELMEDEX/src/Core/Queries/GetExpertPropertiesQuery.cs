namespace Melmedex.MELMEDEX.Core.Queries
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;

    /// <summary>
    /// Gives the expert properties entity of a setup container (the query GetDataEntityQueryInfo
    /// names for "ExpertProperties" entities).
    /// </summary>
    [Query("GetExpertProperties", Namespace = "MAPDL", Exposure = ExposureLevel.Internal)]
    [DataContainerMethodForJournaling(methodName: "GetExpertProperties", dataContainer: "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup")]
    public class GetExpertPropertiesQuery : Melmedex.Addins.Infrastructure.Solving.Queries.BaseGetExpertPropertiesQuery
    {
    }
}
