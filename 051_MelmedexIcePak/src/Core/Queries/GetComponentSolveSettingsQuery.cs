/*
 * Exposes the inherited component solve-settings query publicly as GetSolutionSettings in the
 * Icepak namespace, with no members of its own.
 */
namespace Melmedex.Icepak.Core.Queries
{
  using Melmedex.Addins.Infrastructure.Solving;
  using Melmedex.Addins.Infrastructure.Solving.Queries;
  using Melmedex.Core.Commands;
  using Melmedex.Core.DataModel.ProjectSystem;
  using Melmedex.Core.DataSpecs;
  using Melmedex.Core.ProgressMonitoring;

  /// <summary>
  /// Journaling records calls as the SolutionContainer's GetSolutionSettings method.
  /// </summary>
  [Query("GetSolutionSettings", Namespace = "Icepak", Exposure = ExposureLevel.Public)]
  [DataContainerMethodForJournaling("Melmedex.IcePak.Core.Addin:SolutionContainer", "GetSolutionSettings")]
  public class GetComponentSolveSettingsQuery : BaseGetComponentSolveSettingsQuery
  {
  }
}
