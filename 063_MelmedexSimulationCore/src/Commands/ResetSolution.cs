using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;

using static Melmedex.Simulation.Core.ExternalProcessHandlers;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;

namespace Melmedex.Simulation.Core.Commands
{
  [CommandAttribute ("ResetSolution", Namespace="Mechanical", Exposure=ExposureLevel.UserInterface)]
  [global::Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.Simulation.Core.Addin:SimulationSolution", "Reset")]
  public class ResetSolution : global::Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
  {
    [ParameterAttribute]
    public DataContainerReference Container;

    /////////////////////////////////////////////////////////////////
    /// <summary>
    /// Flag used to guarantee we do not run the 'ParseArgs' command
    /// before using values.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _argumentsList_;


    public override void ExecuteCommand(IFullContext context)
    {
      var data = (DataObjectContainer) context.Project.GetContainerObject(this.Container, SimulationStringConstants.szMagicKey);
      ExpertProperties expertProperties = null;
      ExtendedComponentSettingsForRsmDpUpdateEntity extendedComponentSettingsForRsm = null;

      foreach (var dataObject in data.GetAllDataObjects())
      {
        if (dataObject is Melmedex.Addins.Infrastructure.Interfaces.IResettable resettable)
        {
          using (((IWriteLockContainer)context).ContainerWriteLock(Container))
          {
            resettable.Reset();
          }
        }

        if (expertProperties == null)
          expertProperties = dataObject as Melmedex.Addins.Infrastructure.Solving.Data.ExpertProperties;

        if (extendedComponentSettingsForRsm == null)
          extendedComponentSettingsForRsm = dataObject as Melmedex.Addins.Infrastructure.Solving.Data.ExtendedComponentSettingsForRsmDpUpdateEntity;
      }

      if (expertProperties == null)
      {
        throw new InvalidOperationException("Expected an ExpertProperties object to be in the container");
      }

      if (extendedComponentSettingsForRsm == null)
      {
        throw new InvalidOperationException("Expected an ExtendedComponentSettingsForRsmDpUpdateEntity object to be in the container");
      }


      using (((IWriteLockContainer)context).ContainerWriteLock(Container))
      {
        data.DeleteDataObject(expertProperties);
        data.DeleteDataObject(extendedComponentSettingsForRsm);
        ExpertProperties.NewExpertProperties(data, true);
        //Create a new extendedComponentSettingsForRsm in place of the old one.
        Melmedex.Addins.Infrastructure.Solving.Utilities.ExtendedComponentSettingsForRsmDpUpdateHelpers.CreateNewInstance(data);
      }

      //////////////////////////////////////////////////////////////////////
      // Reset any upstream MechanicalModel containers and delete .SEC files
      //////////////////////////////////////////////////////////////////////
      var dsh = new DataSourceHelper(context);
      var mechanicalModelContainer = dsh.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
      if (mechanicalModelContainer == null)
      {
        throw new InvalidOperationException(Message.Format("Cannot find model container for {0}", Container.Name));
      }

      var mechanicalModelEntity = dsh.GetEntity(mechanicalModelContainer, "MechanicalModel");
      if (mechanicalModelEntity == null)
        return;

      var modelId = DataModelHelper.GetProperty<int>(context, mechanicalModelEntity, "ModelId");
      if (modelId == -1)
        return;

      bool bResetNotRequired = DataModelHelper.GetProperty<bool>(context, mechanicalModelEntity, "IsResetNotRequired");
      if (bResetNotRequired)
        return;

      var simulationConnectionEntity = dsh.GetEntity(mechanicalModelContainer, "SimulationConnection");
      if (simulationConnectionEntity == null)
        return;//For simulationConnection entity to be null, this call to Reset was called before a upstream component was connected. Therefore, we can just return.

      CleanSolution.UnregisterAllFiles(context, Container);

      var simulationConnection = Addin.GetSimulationConnectionObject(context, simulationConnectionEntity);

      using (var disposableMechanicalApplicationService = new StartAndInitializeSimulationBatchModeHelper(context, mechanicalModelContainer, true))
      {
        if (context.Project.GetContainerType(Container) == "Melmedex.Simulation.Core.Addin:SimulationSolution")
        {
          var simulationSolutionEntity = dsh.GetEntity(Container, dsh.GetSimulationSolutionEntityType(Container));
          var resultFileId = DataModelHelper.GetProperty<int>(context, simulationSolutionEntity, "ResultId");
          simulationConnection.MechanicalApplicationApi.ResetSolution(resultFileId);

          DataModelHelper.SetProperty<bool>(context, mechanicalModelEntity, "IsResetNotRequired", true);
          try
          {

          //now update the downstream sim results
          var results = context.Project.GetContainersByType("Melmedex.Simulation.Core.Addin:SimulationResults");
          foreach (var resultContainer in results)
          {
            var de = dsh.GetDownStreamCellReferencingUpStreamContainer(Container, resultContainer);
            if (de != null)
              ResetComponentCommand.InvokeAndWait((IProtectedContext)context, de);
          }
          }
          finally
          {
          //do not disable Edit because the component is being reset it should be enabled
          DataModelHelper.SetProperty<bool>(context, mechanicalModelEntity, "IsResetNotRequired", false);
          }
        }
      }
      Addin.CleanSecFiles(context, Container, true);
      SimulationSolutionOutputProviderHelper.ResetSimulationSolutionOutputReleatedData(context, Container);
      ForgetOutputsGeneratedTimesForExternalContainers(context);
      //update the downstream sim results
      StateHelper.SignalOutputsGeneratedOnInternalTypes(context, Container);

      StateHelper.SignalRefreshedOnAllDownstreamMechanicalContainers(context, Container);

      if (!Addin.UnconsumedUpstreamExternalDataExists(context, Container))
        StateSignaling.SignalRefreshed(context, Container);
    }

    /// <summary>
    /// Need to Reset Outputs Generated Time For External containers and update it to current Date-Time.
    /// otherwise undo redo won't work
    /// </summary>
    /// <param name="context"> Command Context </param>
    private void ForgetOutputsGeneratedTimesForExternalContainers(IFullContext context)
    {
      var upperstreamContainers = GetSourcesForContainerQuery.InvokeAndWait(context, Container);
      foreach (KeyValuePair<string, List<DataContainerReference>> pair in upperstreamContainers)
      {
        foreach(var container in pair.Value)
        {
          if (!context.Project.GetContainerType(container).StartsWith("Melmedex.Simulation.Core.Addin"))
            context.Project.ForgetOutputsGeneratedTimeForContainer(Container, container);
        }
      }
    }

    /// <summary>
    /// Validate that the container types are simulationSolution
    /// </summary>
    public override void ValidateArguments(IFullContext context)
    {

      string containerType = context.Project.GetContainerType(this.Container);

      if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSolution"))
        throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
    }

    /// <summary>
    /// The command execution will delete files on disk. We are allowing this command to
    /// show the message in the beginning. In the command is called as part for Edit Geometry
    /// after the dialog is closed this property is invoked automatically and then we can 
    /// actually delete the files without confirmation again.
    /// </summary>
    public override IEnumerable<string> FilesThatAreGoingToBeDeleted 
    { 
      get
      {
        return SimulationSolutionOutputProviderHelper.ReturnFilesThatAreGoingToBeDeleted(CurrentContext.AsCommandContext, Container);
      } 
    
    }

    //-------------------------------------------------------
    // Auto generated code ... DO NOT MODIFY
    //-------------------------------------------------------
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    static public CommandAsyncResult InvokeAsync(IProtectedContext context , Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      ResetSolution command = new ResetSolution();
      command.SetContainer(Container);
      return context.InvokeAsync(command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    static public void InvokeAndWait(IProtectedContext context , Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      ResetSolution command = new ResetSolution();
      command.SetContainer(Container);
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    static public CommandAsyncResult InvokeAsync(IProtectedContext context , IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      ResetSolution command = new ResetSolution();
      command.SetContainer(Container);
      return context.InvokeAsync(progressMonitor, command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    static public void InvokeAndWait(IProtectedContext context , IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      ResetSolution command = new ResetSolution();
      command.SetContainer(Container);
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      configuration.ProgressMonitor = progressMonitor;
      context.InvokeAsync(configuration, command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    static public CommandAsyncResult InvokeAsync(IProtectedContext context , InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      ResetSolution command = new ResetSolution();
      command.SetContainer(Container);
      return context.InvokeAsync(invokeConfiguration, command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    static public void InvokeAndWait(IProtectedContext context , InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      ResetSolution command = new ResetSolution();
      command.SetContainer(Container);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    static public CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      ResetSolution command = new ResetSolution();
      command.SetContainer(Container);
      return CurrentContext.AsCommandContext.InvokeAsync(command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    static public void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      ResetSolution command = new ResetSolution();
      command.SetContainer(Container);
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    static public CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      ResetSolution command = new ResetSolution();
      command.SetContainer(Container);
      return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    static public void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      ResetSolution command = new ResetSolution();
      command.SetContainer(Container);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    static public  ResetSolution Create()
    {
      return new ResetSolution();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    static public  ResetSolution Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      ResetSolution command = new ResetSolution();
      command.SetContainer(Container);
      return command;
    }
    

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public ResetSolution SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
    {
      Container = new_Container;
      _arguments_.Add("Container");
      return this;
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public void InvokeAndWait(IProtectedContext context)
    {
      context.InvokeAsync(this).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
      return context.InvokeAsync(this);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
    {
      context.InvokeAsync(progressMonitor, this).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
    {
      return context.InvokeAsync(progressMonitor, this);
    }

    /////////////////////////////////////////////////////////
    /// <summary>
    /// This commands list of specified arguments.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public IEnumerable<string> _SpecifiedArguments_
    {
      get
      {
        return _argumentsList_;
      }

      set
      {
        _argumentsList_ = new List<string>(value);
      }
    }

    /////////////////////////////////////////////////////////
    /// <summary>
    /// Returns documentation for the given name
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    new public static string _GetDocumentation_(string paramName)
    {
      return null;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _arguments_
    {
      get
      {
        if (_argumentsList_ == null)
          _argumentsList_ = new List<string>();
        return _argumentsList_;
      }
    }
    //-------------------------------------------------------
    // End Auto generated code ... DO NOT MODIFY
    //-------------------------------------------------------
  }
}
