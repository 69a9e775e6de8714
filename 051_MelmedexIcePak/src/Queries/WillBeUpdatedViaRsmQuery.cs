namespace Melmedex.Icepak.Queries
{
  using Melmedex.Core.Commands;
  using Melmedex.Core.DataModel.ProjectSystem;
  using Melmedex.JobManager.Data;
  using JobManager = Melmedex.Addins.Infrastructure.Solving.Queries.BaseGetComponentSolveSettingsQuery;
  using DataObjects = Melmedex.Core.DataModel.DataObjects;
  
  /// <summary>
  ///  Returns true when the component is configured to update using RSM
  /// </summary>
  [QueryAttribute("WillBeUpdatedViaRsmQuery", Namespace = "IcePak")]
  [DataContainerMethodForJournalingAttribute("Melmedex.IcePak.Core.Addin:SetupContainer", "WillBeUpdatedViaRsmQuery")]
  public partial class WillBeUpdatedViaRsmQuery : IQuery
  {
    /// <summary>
    /// Returns the selected configured queue if this component is configured to solve via RSM
    /// </summary>
    [ParameterAttribute(IsOptional = true)]
    public Output<string> RsmQueue;

    /// <summary>
    /// The components container
    /// </summary>
    [ParameterAttribute]
    public DataContainerReference Container { get; set; }

    /// <summary>
    /// A flag indicating whether or not RSM will be used
    /// </summary>
    [ParameterAttribute(IsReturnValue = true)]
    public Output<bool> WillBeUpdatedViaRsm { get; set; }

    public void Execute(IQueryContext context)
    {
      // Outputs are reset first so a missing settings object, or a run mode other than remote,
      // reports false and a null queue.
      WillBeUpdatedViaRsm.Set(false);
      // RsmQueue is optional, so it is written only when the caller supplied it.
      Output.SetIfNotNull<string>(RsmQueue, null);
      // The read lock covers both fetching the container and reading its solve settings.
      using (context.ContainerReadLock(this.Container))
      {
        var container = 
          (DataObjects.DataObjectContainer)context.Project.GetContainerObject(this.Container, Melmedex.IcePak.Core.Addin.IcepakContainerKey);

        var su = JobManager.GetComponentSolveSettingsDataObject(context, container);
        if (su != null)
        {
          // The queue is only meaningful when the job is sent to a remote queue.
          if (su.UpdateOption == JobRunMode.UpdateRemote)
          {
            // We should set the configured queue
            Output.SetIfNotNull<string>(RsmQueue, su.ConfiguredQueue);
          }

          // Only the remote run mode counts as using RSM; local foreground and background
          // runs return false.
          if (su.UpdateOption == JobRunMode.UpdateRemote)
          {
            WillBeUpdatedViaRsm.Set(true);
          }
        }
      }
    }
  }

}
