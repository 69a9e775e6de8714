namespace Melmedex.Icepak.Queries
{
  using Melmedex.Addins.Infrastructure.Solving;
  using Melmedex.Addins.Infrastructure.Solving.Queries;
  using Melmedex.Core.Commands;
  using Melmedex.Core.DataModel.ProjectSystem;
  using Melmedex.Core.DataSpecs;
  using Melmedex.Core.ProgressMonitoring;

  /// <summary>
  /// This query is used to obtain the ComponentSettingsForRsmDpUpdate object for Journaling and Scripting
  /// </summary>
  [Query("GetComponentSettingsForRsmDpUpdate", Namespace = "IcePak", Exposure = ExposureLevel.Internal)]
  [DataContainerMethodForJournaling("Melmedex.IcePak.Core.Addin:SolutionContainer", "GetComponentSettingsForRsmDpUpdate")]
  public class GetComponentSettingsForRsmDpUpdateQuery : BaseGetComponentSettingsForRsmDpUpdateQuery
  {
  }
}
