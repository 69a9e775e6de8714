/*
 * Adapts the base polling command to CFX by taking the solver-task container as a settable command
 * parameter. It returns that container through DataContainerReference and supplies the Foundation
 * add-in's container key.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.Foundation;
using Melmedex.Addins.Infrastructure.Solving.Commands;
namespace Melmedex.CFX.CFXCore
{
  /// <summary>
  /// Starts polling during solution monitoring
  /// </summary>
  [Command("CfxStartPolling", Namespace = "Fluent", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
  public partial class StartPollingCommand : SolverTaskStartPollingCommand
  {
    #region Parameters
    /// <summary>
    /// Reference to the SolverTask object.
    /// </summary>
    [Parameter]
    public DataContainerReference Container
    {
      get;
      set;
    }
    #endregion

    protected override ContainerKey ContainerKey
    {
      get
      {
        // The key comes from FoundationAddin rather than from this add-in.
        return FoundationAddin.ContainerKey;
      }
    }

    protected override DataContainerReference DataContainerReference
    {
      get
      {
        // This returns whatever the Container parameter holds; nothing here sets a default.
        return Container;
      }
    }
  }
}
