/*
 * Reports whether a background solver run has finished by reading its connection ID from add-in
 * task information and checking the launcher's state for that connection. A missing state, a done,
 * error or cancel command, a stopped process, or an ArgumentException all count as complete.
 */
namespace Melmedex.IcePak.Queries
{
  using Melmedex.Core.Commands;
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataSpecs;
  using Melmedex.Core.ProgressMonitoring;
  using Melmedex.IceUtils;
  using Melmedex.ProjectSchematic.Queries;
  using System;
  using System.Collections.Generic;

  [Query(
      Exposure = ExposureLevel.Hidden,
      Namespace = "Icepak")]
  public class BackgroundTaskGetStatusQuery : IQuery
  {
    [Parameter]
    public DataReference Task;

    [Parameter]
    public string AddinTaskInfoKey;

    [Parameter]
    public Output<bool> IsComplete;

    public void Execute(IQueryContext context)
    {
      // Get the connection UID of the earlier query
      Dictionary<string, string> addinTaskInformation =
          GetAddinTaskInformationQuery.InvokeAndWait(context, this.AddinTaskInfoKey);
      // A missing ConnectionGuid entry or a non-GUID value throws here, outside the try block
      // below.
      Guid connId = new Guid(addinTaskInformation["ConnectionGuid"]);

      try
      {
        // Query the state
        IceState state = IceLauncher.GetState(connId);
        // No recorded state for this connection is treated as finished rather than pending.
        if (state == null)
        {
          this.IsComplete.SetIfNotNull(true);
          return;
        }

        // Check for a done / fail/ cancel state from the solver
        if (state.Command == "SOLUTION_DONE"
            || state.Command == "SOLUTION_ERROR"
            || state.Command == "SOLVE_CANCEL")
        {
          this.IsComplete.SetIfNotNull(true);
          return;
        }

        // A non-terminal command still counts as done once the process is no longer running.
        if (IceLauncher.IsIcepakRunning(connId))
        {
          this.IsComplete.SetIfNotNull(false);
          return;
        }
        else
        {
          this.IsComplete.SetIfNotNull(true);
        }
      }
      catch (ArgumentException)
      {
        this.IsComplete.SetIfNotNull(true);
      }
    }
  }
}
