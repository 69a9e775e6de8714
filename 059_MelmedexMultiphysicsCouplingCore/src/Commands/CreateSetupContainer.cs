using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using Melmedex.MultiphysicsCoupling.Wrappers;
using Melmedex.ProjectSchematic;
using System;

#pragma warning disable 1591 //suppress "missing XML header" warnings

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
  /// <summary>
  /// This command is used by the component to create and initialise an instance of the Setup component
  /// </summary>
  [Command("CreateSetupContainer", Namespace = "MultiphysicsCoupling", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
  public partial class CreateSetupContainer : CommandHelper
  {
    /// <summary>The name of the new container</summary>
    [Parameter]
    public string Name;

    /// <summary>The system where the container will live</summary>
    [Parameter]
    public DataReference System;

    /// <summary>Upon completion of the command, the newly created container</summary>
    [Parameter]
    public Output<DataContainerReference> CreatedContainer;

    /// <summary>The properties of the system template for <para>System</para></summary>
    [Parameter]
    public SystemPropertyDictionary AllSystemProperties;

    /// <summary>
    /// Builds the setup container and its default data objects, then creates the setup component
    /// for it. The defaults are written under the container's write lock, so they are in place
    /// before the component is created.
    /// </summary>
    public override void ExecuteCommand(IFullContext context)
    {

      // Create Container with a DataObjectContainer
      var dataObjectContainer = Addin.CreateDataObjectContainer("Melmedex.MultiphysicsCoupling.Core.Addin:Setup");

      DataContainerReference container = context.Project.AddContainer(dataObjectContainer, Name, SCConstants.MagicKey);
      using (context.ContainerWriteLock(container))
      {
        // setup all the defaults
        var participants = new ParticipantConnectionsDataObject(SCConstants.DefaultParticipantConnectionsName, dataObjectContainer);

        var analysis = new AnalysisSettingsEntity(SCConstants.DefaultAnalysisSettingsName, dataObjectContainer);
        // Validation runs only on the analysis settings, and it runs just after they are created,
        // before the remaining defaults exist.
        SCRulesManager.GetInstance().Validate(analysis.GetDataReference());

        var sequences = new SequenceControlEntity(SCConstants.DefaultSequenceControlsName, dataObjectContainer);

        var debugControls = new DebugOutputControls(SCConstants.DefaultDebugOutputControlsName, dataObjectContainer);

        var expertSettings = new ExpertSettingsEntity(SCConstants.DefaultExpertSettingsName, dataObjectContainer);

        var resultSettings = new IntermediateResultFilesOutputControls(SCConstants.DefaultIntermediateResultFilesOutputControlsName,
          dataObjectContainer);

        // The provider name comes from the data object container's name plus "Provider", so a
        // container named "Setup" gives "SetupProvider".
        var participantsProvider = new CouplingSetupProvider(dataObjectContainer.Name + "Provider", dataObjectContainer);
      }

      // The component is created only for a non-null container reference. On null the command
      // skips this step and still reaches the output assignment below.
      if (container != null)
      {
        CouplingComponentsFactory.Instance.CreateComponent(container);
      }

      // set the reference as output if supplied on the command line...
      Output.SetIfNotNull(CreatedContainer, container);
    }

    /// <summary>
    /// Each required parameter is checked in turn. The first one that is null raises an
    /// ArgumentException, and later parameters are not checked. An empty Name is not rejected here.
    /// </summary>
    public override void ValidateArguments(IFullContext context)
    {
      if (Name == null)
      {
        throw new ArgumentException("Name cannot be null.");
      }
      if (System == null)
      {
        throw new ArgumentException("System cannot be null.");
      }
      if (CreatedContainer == null)
      {
        throw new ArgumentException("CreatedContainer cannot be null.");
      }
      if (AllSystemProperties == null)
      {
        throw new ArgumentException("AllSystemProperties cannot be null.");
      }
    }
  }
}
