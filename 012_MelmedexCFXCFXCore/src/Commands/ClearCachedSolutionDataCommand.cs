namespace Melmedex.CFX.CFXCore.Commands
{
  using System;
  using System.CodeDom.Compiler;
  using System.Collections.Generic;

  using Melmedex.Core.Commands;
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataModel.DataObjects;
  using Melmedex.Core.DataModel.ProjectSystem;
  using Melmedex.Core.DataSpecs;

  [ Melmedex.Core.Commands.CommandAttribute ( "ClearCachedSolutionData" , Exposure = ExposureLevel.Invisible , Namespace = "CFX" ) ]
  [ Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling ( "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer" , "ClearCachedSolutionData" ) ]
  internal class ClearCachedSolutionDataCommand : ICommand
  {
    [ Melmedex.Core.Commands.Parameter ]
    public DataContainerReference Solution;
    
    [ Melmedex.Core.Commands.Parameter ]
    public System.Boolean ClearAllDPs;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public System.Boolean _IsArgListProcessed_;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<String> _argumentsList_;
    
    public void Execute(IFullContext context)
    {
      var solnContainer = context.Project.GetContainerObject( this . Solution , Foundation.FoundationAddin.ContainerKey ) as DataObjectContainer;
      CFXCore.Data.CFXSolutionSource solutionSource = null;

      foreach ( var dataObj in solnContainer.GetDataObjectsByType ( "CFXSolutionProperties" ) )
      {
        if ( dataObj is CFXCore.Data.CFXSolutionSource )
        {
          solutionSource = dataObj as CFXCore.Data.CFXSolutionSource;
          break;
        }
      }

      if ( solutionSource == null )
      {
        return;
      }

      if ( this.ClearAllDPs )
      {
        DataReferenceSet allDps = ParameterManager.Queries.GetAllDesignPointsQuery.InvokeAndWait(context);

        foreach (DataReference dp in allDps)
        {
          string cacheFile = solutionSource.CacheFile(this.Solution, dp);

          if (cacheFile != null)
          {
            System.IO.File.Delete(cacheFile);
          }
        }
      }
      else
      {
        DataReference currentDp = ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context);

        string cacheFile = solutionSource.CacheFile(this.Solution, currentDp);

        if (cacheFile != null)
        {
          System.IO.File.Delete(cacheFile);
        }
      }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution , System.Boolean ClearAllDPs)
    {
      ClearCachedSolutionDataCommand command = new ClearCachedSolutionDataCommand();
      command.SetSolution( Solution);
      command.SetClearAllDPs( ClearAllDPs);
      return context.InvokeAsync(command);
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution , System.Boolean ClearAllDPs)
    {
      ClearCachedSolutionDataCommand command = new ClearCachedSolutionDataCommand();
      command.SetSolution( Solution);
      command.SetClearAllDPs( ClearAllDPs);
      Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, command).Wait();
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution , System.Boolean ClearAllDPs)
    {
      ClearCachedSolutionDataCommand command = new ClearCachedSolutionDataCommand();
      command.SetSolution( Solution);
      command.SetClearAllDPs( ClearAllDPs);
      return context.InvokeAsync(progressMonitor, command);
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution , System.Boolean ClearAllDPs)
    {
      ClearCachedSolutionDataCommand command = new ClearCachedSolutionDataCommand();
      command.SetSolution( Solution);
      command.SetClearAllDPs( ClearAllDPs);
      Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      configuration.ProgressMonitor = progressMonitor;
      context.InvokeAsync(configuration, command).Wait();
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution , System.Boolean ClearAllDPs)
    {
      ClearCachedSolutionDataCommand command = new ClearCachedSolutionDataCommand();
      command.SetSolution( Solution);
      command.SetClearAllDPs( ClearAllDPs);
      return context.InvokeAsync(invokeConfiguration, command);
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution , System.Boolean ClearAllDPs)
    {
      ClearCachedSolutionDataCommand command = new ClearCachedSolutionDataCommand();
      command.SetSolution( Solution);
      command.SetClearAllDPs( ClearAllDPs);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, command).Wait();
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution , System.Boolean ClearAllDPs)
    {
      ClearCachedSolutionDataCommand command = new ClearCachedSolutionDataCommand();
      command.SetSolution( Solution);
      command.SetClearAllDPs( ClearAllDPs);
      return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution , System.Boolean ClearAllDPs)
    {
      ClearCachedSolutionDataCommand command = new ClearCachedSolutionDataCommand();
      command.SetSolution( Solution);
      command.SetClearAllDPs( ClearAllDPs);
      Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution , System.Boolean ClearAllDPs)
    {
      ClearCachedSolutionDataCommand command = new ClearCachedSolutionDataCommand();
      command.SetSolution( Solution);
      command.SetClearAllDPs( ClearAllDPs);
      return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution , System.Boolean ClearAllDPs)
    {
      ClearCachedSolutionDataCommand command = new ClearCachedSolutionDataCommand();
      command.SetSolution( Solution);
      command.SetClearAllDPs( ClearAllDPs);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static ClearCachedSolutionDataCommand Create()
    {
      return new ClearCachedSolutionDataCommand();
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static ClearCachedSolutionDataCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution , System.Boolean ClearAllDPs)
    {
      ClearCachedSolutionDataCommand command = new ClearCachedSolutionDataCommand();
      command.SetSolution( Solution);
      command.SetClearAllDPs( ClearAllDPs);
      return command;
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public ClearCachedSolutionDataCommand SetSolution(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Solution)
    {
      Solution=new_Solution;
      _arguments_.Add("Solution");
      return this;
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public ClearCachedSolutionDataCommand SetClearAllDPs(System.Boolean new_ClearAllDPs)
    {
      ClearAllDPs=new_ClearAllDPs;
      _arguments_.Add("ClearAllDPs");
      return this;
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
    {
      context.InvokeAsync(this).Wait();
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
    {
      return context.InvokeAsync(this);
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
    {
      context.InvokeAsync(progressMonitor, this).Wait();
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
    {
      return context.InvokeAsync(progressMonitor, this);
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public IEnumerable<String> _SpecifiedArguments_
    {
      get
      {
        return _argumentsList_;
      }
      set
      {
        _argumentsList_ = new List<String>(value);
      }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
      if (paramName.Length == 0)
      {
        return "<summary>\r\n This command is used to clear cached solution data, optionally from \r\n just the current design point or from all design points\r\n </summary>";
      }
      
      if (paramName == "Solution")
        return @"Data Container for a CFX Solution component.";
      
      if (paramName == "ClearAllDPs")
        return "If true, cached data from all design points will be removed.  \r\n Otherwise, only cached data from the current design point will be removed.";
      
      return null;
    }
    
    
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<String> _arguments_{get{if (_argumentsList_ == null) { _argumentsList_ = new List<String>();} return _argumentsList_;}}
  }
}
