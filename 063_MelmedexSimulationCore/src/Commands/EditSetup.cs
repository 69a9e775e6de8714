using System;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.DataModel;


namespace Melmedex.Simulation.Core.Commands
{
  /// <summary>
  /// <para>Opens the Mechanical editor and attaches geometry.</para>
  /// </summary>
  /// 
  /// <example>
  /// <para>
  /// To edit the setup component with default optional parameter values.
  /// </para>
  /// <code>
  ///   setup.Edit()
  /// </code>
  /// <para>
  /// Or by specifying optional parameter values:
  /// </para>
  /// <code>
  ///   setup.Edit(Interactive=True)
  /// </code>
  /// </example>
  [Command("EditSetup", Namespace = "Mechanical", Exposure = ExposureLevel.User)]
  [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSetup", "Edit")]
  public partial class EditSetup : CommandHelper
  {
    /// <summary>
    /// DataContainerReference for the setup component to open.
    /// </summary>
    [Parameter]
    public DataContainerReference Container;

    /// <summary>
    /// Specify if Mechanical will open in interactive mode.  The default value is true.
    /// </summary>
    [Parameter(Default = true, IsOptional = true)]
    public Boolean Interactive;

    /// <summary>
    /// Specify if Mechanical will open in hidden mode.  The default value is false.
    /// </summary>
    [Parameter(Default = false, IsOptional = true)]
    public Boolean Hidden;

    /// <summary>
    /// Specify if Mechanical will open in read-only mode.  The default value is false.
    /// </summary>
    [Parameter(Default = false, IsOptional = true)]
    public Boolean StartAsReadOnly;

    /// <inheritdoc />
    public override void ExecuteCommand(IFullContext context)
    {
      // The journal parent context is set first, before any launch attempt that can throw.
      Addin.UpdateParentContextForJournal(context, Container);

      try
      {
        // The application-manager path is taken only for interactive launches when a manager
        // exists; every other case uses the direct start below.
        if (Interactive && Addin.StaticHelper.ApplicationManager != null)
        {
          // Batch mode is the inverse of Interactive, so Interactive=true starts a non-batch
          // session.
          ExternalProcessHandlers.StartAndInitializeSimulationViaApplicationManager(context, Container,
            new MechanicalApplicationSettings(!Interactive, Hidden, false, null, null, null));
        }
        else
        {
          // Passes !Interactive, Hidden and StartAsReadOnly positionally, so the argument order
          // must match the handler's signature.
          ExternalProcessHandlers.StartAndInitializeSimulation(context, Container,
            !Interactive, false, Hidden, StartAsReadOnly, false);
        }
      }
      catch (ApplicationBusyException)
      {
        // We don't want to display an exception when we try to launch the Mechanical editor and it is busy.  It is expected.
      }
      catch (Exception)
      {
        // The editor to close is found through the setup's MechanicalModel entity, not through the
        // setup container itself.
        DataSourceHelper helper = new DataSourceHelper(context);

        // If the editor was not started, we need to close the simulation editor.
        ExternalProcessHandlers.CloseSimulationEditor(context,
          helper.GetEntity(Container, "MechanicalModel")
            .Container);
        // The original exception propagates after the editor is closed, so the caller still sees
        // why the launch failed.
        throw;
      }

      // This step also runs when the launch hit ApplicationBusyException, because that case is
      // swallowed above rather than ending the command.
      try
      {
        Addin.ForceRefreshIfNotPreviouslyConsumed(context, Container);
      }
      catch (ApplicationBusyException)
      {
        // If the editor is busy we don't need to give the user an exception about the Update, because the assumption is that the Update happens later.
      }

      ViewSetup(context, Container);
    }

    /// <inheritdoc />
    public override void ValidateArguments(IFullContext context)
    {
      string compType = context.Project.GetContainerType(Container);

      // The comparison is exact and case-sensitive; any other component type is rejected before
      // ExecuteCommand runs.
      if (!compType.Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
      {
        throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
      }
    }

    private void ViewSetup(IFullContext context, DataContainerReference setupContainer)
    {
      DataSourceHelper helper = new DataSourceHelper(context);

      var externalModel = helper.GetEntity(setupContainer, "MechanicalModel");
      // The connection lives under the model's container, so the model must be resolved first.
      var externalConnection = helper.GetEntity(externalModel.Container,
        "SimulationConnection");
      var setup = helper.GetEntity(setupContainer, helper.GetSimulationSetupEntityType(setupContainer));

      SimulationConnection simCon = Addin.GetSimulationConnectionObject(context, externalConnection);

      // Viewing is skipped without error when there is no connection or no running UI, such as
      // after a busy launch.
      if (simCon != null && simCon.IsRunningUI())
      {
        int envId = DataModelHelper.GetProperty<int>(context, setup, "EnvironmentId");

        try
        {
          simCon.MechanicalApplicationApi.EditSetup(envId);
        }
        catch (ApplicationBusyException)
        {
          // If we couldn't view, we should probably just continue
        }

        // A hidden editor is never brought forward.
        if (!Hidden)
        {
          // The argument is the inverse of Interactive, matching the batch flag used at launch.
          simCon.MechanicalApplicationApi.ActivateWB(!Interactive);
        }
      }
    }
  }
}
