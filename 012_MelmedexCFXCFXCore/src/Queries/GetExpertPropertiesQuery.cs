using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.CFX.CFXCore.Queries
{
	/// <summary>
	/// Gives the expert properties entity of a solution container (the query GetDataEntityQueryInfo
	/// names for "ExpertProperties" entities).
	/// </summary>
	[Query("GetExpertProperties", Namespace = "CFXCoreAddin", Exposure = ExposureLevel.Internal)]
	[DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "GetExpertProperties")]
	public class GetExpertPropertiesQuery : Melmedex.Addins.Infrastructure.Solving.Queries.BaseGetExpertPropertiesQuery
	{
	}
}
