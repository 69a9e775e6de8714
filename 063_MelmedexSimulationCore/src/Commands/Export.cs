using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
// import types from expressed dependencies
using Melmedex.Core.DataSpecs;

#pragma warning disable 0162, 0414, 0164 // The commands reside in a namespace that allows for collision with command namespaces, resulting, at times, in type or namespace resolution issues.  To ensure these never occur, we import the dependencies inside the code-behind.

namespace Melmedex.Simulation.Core.Commands
{
  [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "Export")]
  [CommandAttribute("Export", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.User)]
  public  class Export : ICommand
  {
    [ParameterAttribute]
    public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Export SetModel(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Model)
    {
      Model = new_Model;
      _arguments_.Add("Model");
      return this;
    }

    [ParameterAttribute(SpecType=typeof(Melmedex.Core.DataSpecs.FilePathSpec))]
    public String FilePath;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Export SetFilePath(String new_FilePath)
    {
      FilePath = new_FilePath;
      _arguments_.Add("FilePath");
      return this;
    }
    public void Execute(IFullContext context)
    {
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);

            Melmedex.Core.DataModel.DataReference mechanicalModelReference = dataSourceHelper.GetEntity(Model, "MechanicalModel");
            if (mechanicalModelReference == null)
                return;

            Melmedex.Core.DataModel.DataReference simConnectionReference = dataSourceHelper.GetEntity(mechanicalModelReference.Container, "SimulationConnection");
            if (simConnectionReference == null)
                return;

            Melmedex.Simulation.Core.DataModel.SimulationConnection simulationConnectionObject = null;
            {
                var splat0_0_0 = Addin.GetSimulationConnectionObject(context, simConnectionReference);
                simulationConnectionObject = splat0_0_0;
            }
            using (var splat0_0_1 = new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, Model, true))
            {
                simulationConnectionObject.MechanicalApplicationApi.SaveDSDBAs(FilePath);
            }
        }

    // Performs invocation of a command (non-blocking) without progress monitoring.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, System.String FilePath)
    {
      Export command = new Export();
      command.SetModel(Model);
      command.SetFilePath(FilePath);
      return context.InvokeAsync(command);
    }

    // Performs invocation of a command (blocking) without progress monitoring.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, System.String FilePath)
    {
      Export command = new Export();
      command.SetModel(Model);
      command.SetFilePath(FilePath);
      var invokeConfiguration = new InvokeConfiguration();
      invokeConfiguration.WillBeWaitedFor = true;
      var asyncResult = context.InvokeAsync(invokeConfiguration, command);
      asyncResult.Wait();
    }

    // Performs invocation of a command (non-blocking) with progress monitoring.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, System.String FilePath)
    {
      Export command = new Export();
      command.SetModel(Model);
      command.SetFilePath(FilePath);
      return context.InvokeAsync(progressMonitor, command);
    }

    // Performs invocation of a command (blocking) with progress monitoring.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, System.String FilePath)
    {
      Export command = new Export();
      command.SetModel(Model);
      command.SetFilePath(FilePath);
      var invokeConfiguration = new InvokeConfiguration();
      invokeConfiguration.WillBeWaitedFor = true;
      invokeConfiguration.ProgressMonitor = progressMonitor;
      var asyncResult = context.InvokeAsync(invokeConfiguration, command);
      asyncResult.Wait();
    }

    // Performs invocation of a command (non-blocking) with explicit invoke configuration.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, System.String FilePath)
    {
      Export command = new Export();
      command.SetModel(Model);
      command.SetFilePath(FilePath);
      return context.InvokeAsync(invokeConfiguration, command);
    }

    // Performs invocation of a command (blocking) with explicit invoke configuration.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, System.String FilePath)
    {
      Export command = new Export();
      command.SetModel(Model);
      command.SetFilePath(FilePath);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      var asyncResult = context.InvokeAsync(invokeConfiguration, command);
      asyncResult.Wait();
    }

    // Performs invocation of a command (non-blocking) without progress monitoring using the current context as the invoking context.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, System.String FilePath)
    {
      Export command = new Export();
      command.SetModel(Model);
      command.SetFilePath(FilePath);
      return CurrentContext.AsCommandContext.InvokeAsync(command);
    }

    // Performs invocation of a command (blocking) without progress monitoring using the current context as the invoking context.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, System.String FilePath)
    {
      Export command = new Export();
      command.SetModel(Model);
      command.SetFilePath(FilePath);
      var invokeConfiguration = new InvokeConfiguration();
      invokeConfiguration.WillBeWaitedFor = true;
      var asyncResult = CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
      asyncResult.Wait();
    }

    // Performs invocation of a command (non-blocking) with explicit invoke configuration using the current context as the invoking context.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, System.String FilePath)
    {
      Export command = new Export();
      command.SetModel(Model);
      command.SetFilePath(FilePath);
      return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
    }
    
    // Performs invocation of a command (blocking) with explicit invoke configuration using the current context as the invoking context.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, System.String FilePath)
    {
      Export command = new Export();
      command.SetModel(Model);
      command.SetFilePath(FilePath);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      var asyncResult = CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
      asyncResult.Wait();
    }

    // Performs creation of the command with all permitted optional arguments.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Export Create()
    {
      return new Export();
    }

    // Performs creation of the command with specified arguments.  Optional arguments are not set.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Export Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Model, System.String FilePath)
    {
      var command = new Export();
      command.SetModel(Model);
      command.SetFilePath(FilePath);
      return command;
    }

    // Blocking version of the Execute method.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public void InvokeAndWait(IProtectedContext context)
    {
      var asyncResult = context.InvokeAsync(this);
      asyncResult.Wait();
    }

    // Non-blocking version of the Execute method.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
      return context.InvokeAsync(this);
    }

    // Blocking version of the Execute method with a progress monitor.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
    {
      var asyncResult = context.InvokeAsync(progressMonitor, this);
      asyncResult.Wait();
    }

    // Non-blocking version of the Execute method with a progress monitor.
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
    {
      return context.InvokeAsync(progressMonitor, this);
    }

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

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static String _GetDocumentation_(String paramName)
    {
    if (paramName.Length == 0)
      return @"<summary>
 <para>Exports a .dsdb file for the model component.</para>
 </summary>";
    if (paramName == "Model")
      return @"The system's container object of the item that is being saved";
    if (paramName == "FilePath")
      return @"The path and name of the .dsdb file to be written.";
    return null;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _argumentsList_;
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _arguments_ 
    {
      get
      {
        if (_argumentsList_ == null){
          _argumentsList_ = new List<string>();
        }
        return _argumentsList_;
      }
    }
  }
}
